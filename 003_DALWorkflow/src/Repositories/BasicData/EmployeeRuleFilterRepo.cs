/*
 * Stages add, edit, read and delete operations for employee rule filters and their detail rows on
 * an injected WorkflowContext; the caller must call SaveChanges. Edit keeps the stored creation
 * audit fields, and Remove deletes the filter's loaded details before the filter itself.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.BasicData
{
    public class EmployeeRuleFilterRepo : IEmployeeRuleFilterRepo
    {
        private WorkflowContext _context;

        public EmployeeRuleFilterRepo(WorkflowContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes the injected context once; later calls return early.
                if (_context == null) return;
                _context.Dispose();
                _context = null;
            }
        }

        public void Add(EmployeeRuleFilter entity)
        {
            _context.EmployeeRuleFilters.Add(entity);
        }

        public void Edit(EmployeeRuleFilter entity)
        {
            var data = _context.EmployeeRuleFilters.Include(x => x.EmployeeRuleFilterDetails).Single(c => c.EmployeeRuleFilterId == entity.EmployeeRuleFilterId);
            // Incoming details are added alongside the stored ones; none of the stored details are
            // removed here.
            if (entity.EmployeeRuleFilterDetails.Any())
                _context.EmployeeRuleFilterDetails.AddRange(entity.EmployeeRuleFilterDetails);

            // Keeps the stored creation date and author so SetValues cannot overwrite them.
            entity.Audit.CreationDate = data.Audit.CreationDate;
            entity.Audit.CreatedBy = data.Audit.CreatedBy;
            _context.Entry(data.Audit).CurrentValues.SetValues(entity.Audit);
            _context.Entry(data).CurrentValues.SetValues(entity);
        }

        public IQueryable<EmployeeRuleFilter> GetAll()
        {
            return _context.EmployeeRuleFilters.AsNoTracking().AsQueryable();
        }

        public EmployeeRuleFilter GetById(int id)
        {
            // Untracked, with details loaded, or null when no id matches.
            return _context.EmployeeRuleFilters.AsNoTracking().Include(x => x.EmployeeRuleFilterDetails).FirstOrDefault(p => p.EmployeeRuleFilterId == id);
        }

        public void Remove(EmployeeRuleFilter entity)
        {
            // Details come from the entity's loaded collection, so load it first, as GetById does.
            _context.EmployeeRuleFilterDetails.RemoveRange(entity.EmployeeRuleFilterDetails);
            _context.EmployeeRuleFilters.Remove(entity);
        }
    }
}
