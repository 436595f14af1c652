namespace DAL.Workflow.Models
{
    /// <summary>
    /// The decision of a request's signature (Approved): 0 is still waiting.
    /// </summary>
    public enum ApprovalState
    {
        Accepted = 1,
        Refuse = 2
    }
}
