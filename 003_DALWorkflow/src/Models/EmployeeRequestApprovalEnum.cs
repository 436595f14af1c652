namespace DAL.Workflow.Models
{
    /// <summary>
    /// A request's (or signature's) approval: pending, approved or rejected.
    /// </summary>
    public enum EmployeeRequestApprovalEnum
    {
        Pending = 0,
        Approval = 1,
        Rejected = 2
    }
}
