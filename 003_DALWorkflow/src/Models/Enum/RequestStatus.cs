namespace DAL.Workflow.Models.Enum
{
    /// <summary>
    /// A request's approval: 0 pending, 1 accepted, 2 rejected.
    /// </summary>
    public enum RequestStatus
    {
        Rejected = 2
    }
}
