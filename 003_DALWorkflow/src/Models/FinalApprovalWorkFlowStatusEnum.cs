namespace DAL.Workflow.Models
{
    /// <summary>
    /// FinalApproval of an overtime request: 0 pending, 1 approved, 2 refused.
    /// </summary>
    public enum FinalApprovalWorkFlowStatusEnum
    {
        Pending = 0
    }
}
