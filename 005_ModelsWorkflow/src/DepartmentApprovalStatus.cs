namespace Models.Workflow
{
    /// <summary>
    /// The state of a request's approval (WfMasterRequest.DepartmentApproval).
    /// </summary>
    public enum DepartmentApprovalStatus
    {
        NoReplay = 0,
        Approved = 1,
        Refused = 2
    }
}
