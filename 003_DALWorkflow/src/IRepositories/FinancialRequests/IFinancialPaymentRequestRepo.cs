/*
 * Declares one lookup by int id, returning the shared master request entity.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IFinancialPaymentRequestRepo
    {
        WfMasterRequest GetById(int id);
    }
}
