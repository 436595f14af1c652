namespace DAL.Workflow.Models
{
    /// <summary>
    /// A signer's decision (Approved) and a request's department approval: pending 0, approved 1,
    /// refused 2, and refused but still shown to the requester (3, which needs a comment).
    /// </summary>
    public enum DepartmentApproval
    {
        Pending = 0,
        Approved = 1,
        Refused = 2,
        RefusedCanBeViewed = 3
    }
}
