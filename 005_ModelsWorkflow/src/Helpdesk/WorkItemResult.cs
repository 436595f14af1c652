namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// The Azure DevOps work item that a help-desk request created: its id and URL.
    /// </summary>
    public class WorkItemResult
    {
        public int Id { get; set; }
        public string Url { get; set; }
    }
}
