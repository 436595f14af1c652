namespace DAL.Workflow
{
    /// <summary>
    /// Who made a change, from where and on which menu, as the API hands it to the app services.
    /// </summary>
    public class LogData
    {
        public string IPAddress { get; set; }
        public int ActionBy { get; set; }
        public int MenuCode { get; set; }
        public string WinUserName { get; set; }
        public bool IsAuditingDataEnabled { get; set; }
    }
}
