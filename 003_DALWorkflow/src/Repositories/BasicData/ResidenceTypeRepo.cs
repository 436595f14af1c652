/*
 * Lists every residence type ordered by code, in a blocking form and an asynchronous form that
 * build the same query. Both read untracked, so the rows they return can't be edited and saved
 * back through this context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DAL.Workflow.Repositories.BasicData
{
    /// <summary>
    /// The residence request types (new, renewal, ...).
    /// </summary>
    public class ResidenceTypeRepo : IResidenceTypeRepo
    {
        private readonly WorkflowContext _context;

        public ResidenceTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public List<ResidenceType> GetAll()
        {
            // Ordering by code gives callers a stable order on each call; an empty table gives an
            // empty list, not null.
            return _context.ResidenceTypes.AsNoTracking().OrderBy(p => p.ResidenceTypeCode).ToList();
        }

        public Task<List<ResidenceType>> GetAllAsync()
        {
            // Await the task before this context runs anything else, as EF Core does not allow
            // concurrent queries on one context.
            return _context.ResidenceTypes.AsNoTracking().OrderBy(p => p.ResidenceTypeCode).ToListAsync();
        }
    }
}
