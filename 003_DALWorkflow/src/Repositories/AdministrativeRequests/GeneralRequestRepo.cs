using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Repository for general (secretarial) requests; each WfMasterRequest carries one GeneralsRequest detail with its type; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class GeneralRequestRepo : MasterRequestRepo, IGeneralRequestRepo
    {
        public GeneralRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.GeneralsRequestNavigations)
                    .ThenInclude(p => p.GeneralRequestTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.GeneralsRequestNavigations)
                    .ThenInclude(p => p.GeneralRequestTypeCodeNavigation)
                .FirstOrDefault();
        }
    }
}
