/*
 * Stages add, edit, read and delete operations for circular decision types on an injected
 * WorkflowContext, leaving SaveChanges to the caller. GetAll reads untracked rows, while GetById
 * returns a tracked row that can be edited or removed directly.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories.General;
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.BasicData
{
    public class CircularsDecisionTypeRepo : ICircularsDecisionTypeRepo
    {
        private WorkflowContext _context;

        public CircularsDecisionTypeRepo(WorkflowContext context)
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
                // Repeated Dispose calls return here; the injected context is disposed by this
                // repository.
                if (_context == null) return;
                _context.Dispose();
                _context = null;
            }
        }

        public void Add(CircularsDecisionType entity)
        {
            _context.CircularsDecisionTypes.Add(entity);
        }

        public void Edit(CircularsDecisionType entity)
        {
            // Single throws when no row, or more than one, has the code.
            var data = _context.CircularsDecisionTypes.Single(c => c.CircularsDecisionTypeCode == entity.CircularsDecisionTypeCode);

            // Without an incoming modification date the creation date is used; for example, a null
            // ModificationDate with CreationDate set records that creation date.
            data.Audit.ModificationDate = entity.Audit.ModificationDate ?? entity.Audit.CreationDate;
            data.Audit.ModifiedBy = entity.Audit.ModifiedBy ?? entity.Audit.ModifiedBy;
            _context.Entry(data).CurrentValues.SetValues(entity);
        }

        public IQueryable<CircularsDecisionType> GetAll()
        {
            return _context.CircularsDecisionTypes.AsNoTracking().AsQueryable();
        }

        public CircularsDecisionType GetById(int id)
        {
            return _context.CircularsDecisionTypes.FirstOrDefault(p => p.CircularsDecisionTypeCode == id);
        }

        public void Remove(CircularsDecisionType entity)
        {
            _context.CircularsDecisionTypes.Remove(entity);
        }
    }
}
