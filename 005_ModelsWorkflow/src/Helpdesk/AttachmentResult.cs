namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// An attachment uploaded to Azure DevOps: its id and the URL a work item links to.
    /// </summary>
    public class AttachmentResult
    {
        public string Id { get; set; }
        public string Url { get; set; }
    }
}
