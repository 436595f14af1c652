/*
 * Exposes currency rates as a single read query.
 */
using DAL.Workflow.Entities.FinancialRequests;
using System.Linq;

namespace DAL.Workflow.IRepositories.FinancialRequests
{
    public interface ICurrenciesRateRepo
    {
        IQueryable<CurrenciesRate> GetAllQueryable();
    }
}
