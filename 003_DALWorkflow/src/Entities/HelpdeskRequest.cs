/*
 * Declares a helpdesk request keyed by MasterRequestCode: type and status codes, an optional app
 * module, a title, an optional Azure DevOps work item id with its URL, and a customer comment.
 */
namespace DAL.Workflow.Entities
{
    public class HelpdeskRequest
    {
        public int MasterRequestCode { get; set; }
        public int HelpdeskTypeCode { get; set; }
        public int? AppModuleCode { get; set; }
        public string Title { get; set; }
        public int? AzureDevOpsWorkItemId { get; set; }
        public int HelpdeskStatusCode { get; set; }
        public string WorkItemUrl { get; set; }
        public string CustomerComment { get; set; }
    }
}
