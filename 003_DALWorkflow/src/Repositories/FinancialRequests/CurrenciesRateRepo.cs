/*
 * Exposes all currency exchange rates as an untracked query that runs only when enumerated, so
 * callers can filter it in the database.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.IRepositories.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    /// <summary>
    /// Exchange rates of the currencies by year and period.
    /// </summary>
    public class CurrenciesRateRepo : ICurrenciesRateRepo
    {
        private readonly WorkflowContext _context;

        public CurrenciesRateRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<CurrenciesRate> GetAllQueryable()
        {
            // The entities it yields are not tracked, so changing them and saving the context
            // stores nothing.
            return _context.CurrenciesRates.AsNoTracking();
        }
    }
}
