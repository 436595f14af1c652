namespace DAL.Workflow
{
    /// <summary>
    /// The kind of a help-desk request; its name is the Azure DevOps work item type it becomes.
    /// </summary>
    public enum HelpdeskType
    {
        Bug = 1,
        Task = 2
    }
}
