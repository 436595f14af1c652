namespace DAL.Workflow.Models
{
    /// <summary>
    /// The status of a request while its signatures are taken.
    /// </summary>
    public enum EnWfRequestStatus
    {
        Pending = 0,
        Approved = 1,
        Rejected = 2
    }
}
