namespace DAL.Workflow.Models
{
    /// <summary>
    /// Values of a request's DepartmentApproval: CONST_CLOSE is the one of a request whose track
    /// is still open to its pending signer (0, pending).
    /// </summary>
    public enum DepartmentApprovalCons
    {
        CONST_CLOSE = 0
    }
}
