namespace DAL.Workflow.Entities
{
    public class HelpdeskRequest
    {
        public int MasterRequestCode { get; set; }
        public int HelpdeskTypeCode { get; set; }
        public int? AppModuleCode { get; set; }
        public string Title { get; set; }
        public int? WorkItemId { get; set; }
        public int? HelpdeskStatusCode { get; set; }
        public string WorkItemUrl { get; set; }
    }
}
