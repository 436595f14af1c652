/*
 * Declares a single int-id lookup that returns the shared master request entity.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface ISalaryAdvanceRequestRepo
    {
        WfMasterRequest GetById(int id);
    }
}
