using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    /// <summary>
    /// Repository for salary advance requests; each WfMasterRequest carries one SalaryAdvanceRequest detail, which names its follow request; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class SalaryAdvanceRequestRepo : MasterRequestRepo, ISalaryAdvanceRequestRepo
    {
        public SalaryAdvanceRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.SalaryAdvanceRequestNavigations)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.SalaryAdvanceRequestNavigations)
                .FirstOrDefault();
        }
    }
}
