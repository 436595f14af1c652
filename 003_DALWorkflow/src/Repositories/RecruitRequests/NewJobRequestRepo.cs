using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    /// <summary>
    /// Repository for new job requests; each WfMasterRequest carries one WF_NewJobRequest detail; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class NewJobRequestRepo : MasterRequestRepo, INewJobRequestRepo
    {
        public NewJobRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.NewJobRequestNavigations)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.NewJobRequestNavigations)
                .FirstOrDefault();
        }
    }
}
