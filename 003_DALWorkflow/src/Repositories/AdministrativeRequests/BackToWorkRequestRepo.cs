using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Repository for back-to-work requests; each WfMasterRequest carries one BackToWorkRequest detail; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class BackToWorkRequestRepo : MasterRequestRepo, IBackToWorkRequestRepo
    {
        public BackToWorkRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.BackToWorkRequest)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.BackToWorkRequest)
                .FirstOrDefault();
        }
    }
}
