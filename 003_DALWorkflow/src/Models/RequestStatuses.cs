namespace DAL.Workflow.Models
{
    /// <summary>
    /// The state of a request as the notifications tell it (WfRequestStatus codes).
    /// </summary>
    public enum RequestStatuses
    {
        Pending = EnWfRequestStatus.Pending,
        Approved = EnWfRequestStatus.Approved,
        Refused = EnWfRequestStatus.Rejected
    }
}
