/*
 * Declares one lookup returning the shared master request entity by int id.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface IBonusesRequestRepo
    {
        WfMasterRequest GetById(int id);
    }
}
