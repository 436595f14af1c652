namespace Models.Workflow
{
    /// <summary>
    /// A signer's answer (WfMasterRequestsSignature.Approved).
    /// </summary>
    public enum ItemRequestStatus
    {
        Pending = 0,
        Approved = 1,
        Reject = 2
    }
}
