namespace DAL.Workflow
{
    /// <summary>
    /// Builds the log data of a call from the values its request headers carried.
    /// </summary>
    public static class HeaderData
    {
        public static LogData CreateLogData(string ipAddress, int actionBy, int menuCode, string winUserName, bool isAuditingDataEnabled)
        {
            return new LogData
            {
                IPAddress = ipAddress,
                ActionBy = actionBy,
                MenuCode = menuCode,
                WinUserName = winUserName,
                IsAuditingDataEnabled = isAuditingDataEnabled
            };
        }
    }
}
