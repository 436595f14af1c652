namespace DAL.Workflow.Models
{
    /// <summary>
    /// A request's final approval (OverTimeRequest.FinalApproval): approved 1, refused 2.
    /// </summary>
    public enum FinalApprovals
    {
        Pending = 0,
        Approved = 1,
        Refused = 2
    }
}
