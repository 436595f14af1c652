namespace DAL.Workflow.Enums
{
    /// <summary>
    /// The decision of a request's signature (WfMasterRequestsSignature.Approved).
    /// </summary>
    public enum WfMasterRequestsSignatureApproved
    {
        WaitingDecision = 0,
        Accept = 1,
        Reject = 2
    }
}
