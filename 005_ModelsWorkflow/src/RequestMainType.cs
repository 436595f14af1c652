namespace Models.Workflow
{
    /// <summary>
    /// A request is new, or cancels an earlier request (CancelRequestNumber).
    /// </summary>
    public enum RequestMainType
    {
        New = 0,
        CancellationOfPrevious = 1
    }
}
