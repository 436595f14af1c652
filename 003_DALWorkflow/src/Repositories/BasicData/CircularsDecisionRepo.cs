/*
 * Stages create, update, read and delete operations for circular decisions and their employee and
 * file child rows on an injected WorkflowContext. No method calls SaveChanges, so changes stay
 * pending until the caller saves them. Both edit methods load the stored row tracked and copy the
 * incoming values over it, keeping its creation audit fields.
 */
using System;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.BasicData
{
    public class CircularsDecisionRepo: ICircularsDecisionRepo 
    {

        /// <summary>
        /// Disposing this repository also disposes this injected context and sets it to null, so a
        /// repeated Dispose returns early.
        /// </summary>
        private WorkflowContext _context;
        public CircularsDecisionRepo(WorkflowContext context)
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
                if (_context == null) return;
                _context.Dispose();
                _context = null;
            }
        }
        public void Add(CircularsDecision entity)
        {
            _context.CircularsDecisions.Add(entity);
        }

        /// <summary>
        /// Updates the parent row and its audit values only; the employee and file children are
        /// left as stored. Single throws when no row has the code.
        /// </summary>
        public void EditCircularsDecision(CircularsDecision entity)
        {

            var data = _context.CircularsDecisions.Include(x => x.CircularsDecisionFilesNavigations)
                .Include(x => x.CircularsDecisionEmployeesNavigations).Single(c => c.CircularsDecisionCode == entity.CircularsDecisionCode);

            // Copying the stored creation fields in first stops SetValues from overwriting them
            // with whatever the caller sent.
            entity.Audit.CreationDate = data.Audit.CreationDate;
            entity.Audit.CreatedBy = data.Audit.CreatedBy;
            _context.Entry(data.Audit).CurrentValues.SetValues(entity.Audit);
            _context.Entry(data).CurrentValues.SetValues(entity);

        }

        /// <summary>
        /// Replaces the children wholesale: all stored employee and file rows are removed and all
        /// incoming ones added, so an empty incoming list deletes them all. The incoming
        /// collections must be non-null because Any is called on them.
        /// </summary>
        public void Edit(CircularsDecision entity)
        {
            var data = _context.CircularsDecisions.Include(x => x.CircularsDecisionFilesNavigations)
                .Include(x => x.CircularsDecisionEmployeesNavigations).Single(c => c.CircularsDecisionCode == entity.CircularsDecisionCode);
            // The stored EmployeeFilter is kept, so this method never changes it.
            entity.EmployeeFilter = data.EmployeeFilter;
            if (data.CircularsDecisionEmployeesNavigations != null)
                _context.CircularsDecisionEmployees.RemoveRange(data.CircularsDecisionEmployeesNavigations);
            if (entity.CircularsDecisionEmployeesNavigations.Any())
                _context.CircularsDecisionEmployees.AddRange(entity.CircularsDecisionEmployeesNavigations);

            if (data.CircularsDecisionFilesNavigations != null)
                _context.CircularsDecisionFiles.RemoveRange(data.CircularsDecisionFilesNavigations);
            if (entity.CircularsDecisionFilesNavigations.Any())
                _context.CircularsDecisionFiles.AddRange(entity.CircularsDecisionFilesNavigations);
            entity.Audit.CreationDate = data.Audit.CreationDate;
            entity.Audit.CreatedBy = data.Audit.CreatedBy;
            _context.Entry(data.Audit).CurrentValues.SetValues(entity.Audit);
            _context.Entry(data).CurrentValues.SetValues(entity);

        }
        public IQueryable<CircularsDecision> GetAll()
        {
            return _context.CircularsDecisions.AsNoTracking().AsQueryable();
        }

        /// <summary>
        /// IgnoreQueryFilters includes rows hidden by global query filters; returns an untracked
        /// row with its type, employees and files loaded, or null when no code matches.
        /// </summary>
        public CircularsDecision GetById(int id)
        {
            return _context.CircularsDecisions.AsNoTracking().IgnoreQueryFilters().Include(x => x.CircularsDecisionTypeNavigation).Include(x => x.CircularsDecisionEmployeesNavigations).Include(x => x.CircularsDecisionFilesNavigations).FirstOrDefault(p => p.CircularsDecisionCode == id);
        }

        /// <summary>
        /// Only children present in the entity's loaded collections are deleted, so pass an entity
        /// loaded with them, as GetById returns.
        /// </summary>
        public void Remove(CircularsDecision entity)
        {

            _context.CircularsDecisionEmployees.RemoveRange(entity.CircularsDecisionEmployeesNavigations);
            _context.CircularsDecisionFiles.RemoveRange(entity.CircularsDecisionFilesNavigations);

            _context.CircularsDecisions.Remove(entity);
        }

    }
}
