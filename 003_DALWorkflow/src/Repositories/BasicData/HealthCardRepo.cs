/*
 * Exposes the health card rows as an untracked query, which callers filter and page themselves
 * before it runs.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    /// <summary>
    /// The employees' health cards.
    /// </summary>
    public class HealthCardRepo : IHealthCardRepo
    {
        private readonly WorkflowContext _context;

        public HealthCardRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Nothing executes here, and changes made to the returned rows are not saved.
        /// </summary>
        public IQueryable<HealthCard> GetAllQueryable()
        {
            return _context.HealthCards.AsNoTracking();
        }
    }
}
