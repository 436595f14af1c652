using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.Helpdesk;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.Helpdesk
{
    /// <summary>
    /// Repository for help-desk requests; each WfMasterRequest carries one HelpdeskRequest detail and its files; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class HelpdeskRequestRepo : MasterRequestRepo, IHelpdeskRequestRepo
    {
        public HelpdeskRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public new WfMasterRequest GetDetails(int id)
        {
            return base.GetDetails(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.WfMasterRequestsFiles)
                .Include(p => p.HelpdeskRequestNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.HelpdeskRequestNavigation)
                .FirstOrDefault();
        }

        /// <summary>
        /// Stages the work item that the request became (its id, state and URL) on the request's
        /// help-desk detail; Commit saves it.
        /// </summary>
        public void UpdateWorkItemData(int masterRequestCode, int workItemId, int helpdeskStatusCode, string workItemUrl)
        {
            var helpdeskRequest = _context.HelpdeskRequests.First(p => p.MasterRequestCode == masterRequestCode);
            helpdeskRequest.WorkItemId = workItemId;
            helpdeskRequest.HelpdeskStatusCode = helpdeskStatusCode;
            helpdeskRequest.WorkItemUrl = workItemUrl;
        }
    }
}
