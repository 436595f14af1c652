namespace DAL.Workflow
{
    /// <summary>
    /// The state of a help-desk request, following its Azure DevOps work item.
    /// </summary>
    public enum HelpdeskStatus
    {
        none = 0,
        Open = 1,
        InProgress = 2,
        WaitingPublish = 3,
        Closed = 4,
        Rejected = 5
    }
}
