/*
 * Returns an untracked, not yet executed query over all permission types, so callers add their own
 * filters and the database runs it when they enumerate.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    /// <summary>
    /// The permission types and their limits.
    /// </summary>
    public class TimePermissionsTypeRepo : ITimePermissionsTypeRepo
    {
        private readonly WorkflowContext _context;

        public TimePermissionsTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<TimePermissionsType> GetAllPermissionsTypes()
        {
            // The query depends on _context, so it must be enumerated while that context is alive.
            return _context.TimePermissionsTypes.AsNoTracking();
        }
    }
}
