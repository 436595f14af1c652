namespace DAL.Workflow.Models
{
    /// <summary>
    /// A request's or a signer's decision (WfRequestStatus codes).
    /// </summary>
    public enum ApprovalStatus
    {
        Pending = EnWfRequestStatus.Pending,
        Approved = EnWfRequestStatus.Approved,
        Rejected = EnWfRequestStatus.Rejected
    }
}
