namespace Models.Workflow
{
    /// <summary>
    /// The state of a request or of one signature: unseen (pending), approved, refused.
    /// </summary>
    public enum RequestStatusEnum
    {
        Unseen = 0,
        Approved = 1,
        Refused = 2
    }
}
