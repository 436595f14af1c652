namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// The help-desk detail of a request: its kind (HelpdeskType), module and title, and the work item it became.
    /// </summary>
    public class HelpdeskRequestDto
    {
        public int? MasterRequestCode { get; set; }
        public int HelpdeskTypeCode { get; set; }
        public int? AppModuleCode { get; set; }
        public string Title { get; set; }
        public int? AzureDevOpsWorkItemId { get; set; }
        public int HelpdeskStatusCode { get; set; }
        public string WorkItemUrl { get; set; }
        public string CustomerComment { get; set; }
        public string AppModuleName { get; set; }
        public string HelpdeskTypeName { get; set; }
        public string HelpdeskStatusName { get; set; }
    }
}
