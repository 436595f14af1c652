using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    /// <summary>
    /// Repository for bonus requests; each WfMasterRequest carries one BonusesRequest detail; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class BonusesRequestRepo : MasterRequestRepo, IBonusesRequestRepo
    {
        public BonusesRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.BonusesRequestNavigations)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.BonusesRequestNavigations)
                .FirstOrDefault();
        }
    }
}
