/*
 * Gives employment-status types the audit-aware generic repository's behaviour and keeps its own
 * reference to the context so it can dispose of it.
 */
using System;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class EmploymentStatusTypesRepo : GenericAuditRepository<EmploymentStatusTypes, int>,
        IEmploymentStatusTypesRepo
    {
        private WorkflowContext _context;

        public EmploymentStatusTypesRepo(WorkflowContext context) : base(context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only an explicit Dispose call releases the context, and the null check stops repeated
        /// calls from disposing it twice.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            if (_context == null)
                return;

            _context.Dispose();
            _context = null;
        }
    }
}
