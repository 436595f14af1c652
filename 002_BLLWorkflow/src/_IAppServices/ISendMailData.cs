namespace BLL.Workflow._IAppServices
{
    /// <summary>
    /// An app service that is told whether to send mail, and whether to send it to the one
    /// alternate address, before it notifies.
    /// </summary>
    public interface ISendMailData
    {
        SendMailData SendMailData { get; set; }
    }
}
