namespace DAL.Workflow.Models.Enum
{
    /// <summary>
    /// Request types by their WF_RequestType id (RequestTypeCode of a master request). The code
    /// does not give the number; it must match the row of the database.
    /// </summary>
    public enum WfRequestType
    {
        MaintenanceRequest = 21
    }
}
