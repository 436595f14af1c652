namespace Models.Workflow
{
    /// <summary>
    /// A request's main type: a normal request (0) or the cancellation of another (1).
    /// </summary>
    public enum MainType : byte
    {
        Normal = 0,
        Canceled = 1
    }
}
