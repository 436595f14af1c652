namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// The state of an Azure DevOps work item and the comment the support team left on it.
    /// </summary>
    public class WorkItemStatus
    {
        public int WorkItemId { get; set; }
        public string Status { get; set; }
        public string CustomerComment { get; set; }
    }
}
