/*
 * Fetches one request type by its id without change tracking, so later changes to the returned
 * entity are not saved through this context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;

namespace DAL.Workflow.Repositories.BasicData
{
    /// <summary>
    /// The workflow's request types.
    /// </summary>
    public class RequestTypeRepo : IRequestTypeRepo
    {
        private readonly WorkflowContext _context;

        public RequestTypeRepo(WorkflowContext context)
        {
            _context = context;
        }

        public Task<WfRequestType> GetById(int id)
        {
            // The task yields null when no row has the id; await it before using this context
            // again, because EF Core forbids overlapping operations on one context.
            return _context.WfRequestTypes.AsNoTracking().FirstOrDefaultAsync(p => p.RequestTypeId == id);
        }
    }
}
