using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    /// <summary>
    /// Repository for HR financial payment requests; each WfMasterRequest carries one FinancialPaymentHrRequest detail; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class FinancialPaymentHrRequestRepo : MasterRequestRepo, IFinancialPaymentHrRequestRepo
    {
        public FinancialPaymentHrRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.FinancialPaymentHrRequestNavigations)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.FinancialPaymentHrRequestNavigations)
                .FirstOrDefault();
        }
    }
}
