/*
 * Stages add, edit, read and delete operations for employee rule filter detail rows on an injected
 * WorkflowContext, without calling SaveChanges. Edit overwrites a tracked row's values from the
 * incoming entity; GetById returns a tracked row, unlike the untracked GetAll.
 */
using DAL.Workflow.IRepositories.General;
using System;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.BasicData
{
    public class EmployeeRuleFilterDetailRepo : IEmployeeRuleFilterDetailRepo
    {
        private WorkflowContext _context;

        public EmployeeRuleFilterDetailRepo(WorkflowContext context)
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

        public void Add(EmployeeRuleFilterDetail entity)
        {
            _context.EmployeeRuleFilterDetails.Add(entity);
        }

        public void Edit(EmployeeRuleFilterDetail entity)
        {
            // Loads the stored row tracked so SetValues copies the incoming scalar values onto it;
            // Single throws if the id matches no row.
            var data = _context.EmployeeRuleFilterDetails.Single(c => c.EmployeeRuleFilterDetailId == entity.EmployeeRuleFilterDetailId);
            _context.Entry(data).CurrentValues.SetValues(entity);
        }

        public IQueryable<EmployeeRuleFilterDetail> GetAll()
        {
            return _context.EmployeeRuleFilterDetails.AsNoTracking().AsQueryable();
        }

        public EmployeeRuleFilterDetail GetById(int id)
        {
            // Returns null when no row has the id.
            return _context.EmployeeRuleFilterDetails.FirstOrDefault(p => p.EmployeeRuleFilterDetailId == id);
        }

        public void Remove(EmployeeRuleFilterDetail entity)
        {
            _context.EmployeeRuleFilterDetails.Remove(entity);
        }
    }
}
