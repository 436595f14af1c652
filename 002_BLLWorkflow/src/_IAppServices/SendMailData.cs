namespace BLL.Workflow._IAppServices
{
    /// <summary>
    /// Whether a call sends mail (IsSendMail) and whether every recipient is replaced by the
    /// configured alternate address (IsGeneralPassword).
    /// </summary>
    public class SendMailData
    {
        public bool IsSendMail { get; set; }
        public bool IsGeneralPassword { get; set; }
    }
}
