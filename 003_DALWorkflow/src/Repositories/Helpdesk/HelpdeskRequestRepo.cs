using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.Helpdesk;
using Microsoft.EntityFrameworkCore;
using System;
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
                .Include(p => p.WfMasterRequestsSignatures).ThenInclude(p => p.UserCodeNavigation).ThenInclude(p => p.EmployeeCodeNavigation)
                .Include(p => p.WfRequestStatus)
                .Include(p => p.CreatedByNavigation)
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
            helpdeskRequest.AzureDevOpsWorkItemId = workItemId;
            helpdeskRequest.HelpdeskStatusCode = helpdeskStatusCode;
            helpdeskRequest.WorkItemUrl = workItemUrl;
        }

        /// <summary>
        /// Writes the state and the customer's comment that the request's work item has now, and
        /// when they were read, at once (no Commit needed).
        /// </summary>
        public void UpdateWorkItemData(int masterRequestCode, int helpdeskStatusCode, string customerComment, DateTime? actionDate)
        {
            _context.HelpdeskRequests.Where(p => p.MasterRequestCode == masterRequestCode)
                .ExecuteUpdate(s => s.SetProperty(p => p.HelpdeskStatusCode, helpdeskStatusCode).SetProperty(p => p.CustomerComment, customerComment));
            _context.WfMasterRequests.Where(p => p.MasterRequestCode == masterRequestCode)
                .ExecuteUpdate(s => s.SetProperty(p => p.ModificationDate, actionDate));
        }

        /// <summary>
        /// The request with its signatures, files and help-desk detail, and the parent's detail (a
        /// cancellation shows its parent's); not tracked.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id).AsNoTracking()
                .Include(p => p.WfMasterRequestsFiles)
                .Include(p => p.HelpdeskRequestNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.HelpdeskRequestNavigation)
                .FirstOrDefault();
        }

        public WfMasterRequest GetWithOutSigById(int id)
        {
            return GetMasterRequestWithOutSigById(id).AsNoTracking()
                .Include(p => p.HelpdeskRequestNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.HelpdeskRequestNavigation)
                .FirstOrDefault();
        }

        /// <summary>
        /// Stages the edited help-desk detail and the request's new files; Commit saves them.
        /// </summary>
        public void Edit(WfMasterRequest entity)
        {
            if (entity.HelpdeskRequestNavigation != null && _context.Entry(entity.HelpdeskRequestNavigation).State == EntityState.Detached)
            {
                entity.HelpdeskRequestNavigation.MasterRequestCode = entity.MasterRequestCode;
                _context.Entry(entity.HelpdeskRequestNavigation).State = EntityState.Modified;
            }
            foreach (var file in entity.WfMasterRequestsFiles ?? Enumerable.Empty<WfMasterRequestsFile>())
            {
                if (file.MasterRequestFileCode == 0)
                    _context.WfMasterRequestsFiles.Add(file);
            }
        }

        /// <summary>
        /// Stages the removal of the request's help-desk detail; Commit removes it.
        /// </summary>
        public new void Remove(WfMasterRequest entity)
        {
            _context.HelpdeskRequests.Remove(entity.HelpdeskRequestNavigation);
        }
    }
}
