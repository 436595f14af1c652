namespace DAL.Workflow.Enums
{
    /// <summary>
    /// Request types (WF_RequestType.RequestTypeId) that the help-desk requests name. The code does
    /// not give the number; it must match the row of the database.
    /// </summary>
    public enum WfRequestType
    {
        HelpDesk = 122
    }
}
