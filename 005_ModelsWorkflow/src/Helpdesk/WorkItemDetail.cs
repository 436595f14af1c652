using System.Collections.Generic;

namespace Models.Workflow.Helpdesk
{
    /// <summary>
    /// An Azure DevOps work item as its API returns it: the id and the fields by reference name.
    /// </summary>
    public class WorkItemDetail
    {
        public int Id { get; set; }
        public Dictionary<string, object> Fields { get; set; }
    }
}
