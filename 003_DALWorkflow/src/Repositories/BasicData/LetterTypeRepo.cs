/*
 * Gives staged access to the letterTypes set of the injected WorkflowContext, matching rows on
 * letterTypeCode. Edits and removals wait in the context until the caller saves it. Disposing the
 * repository disposes that context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    public class LetterTypeRepo : ILetterTypeRepo
    {
        WorkflowContext _context;
        public LetterTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is false, nothing is released. The null check makes repeated Dispose
        /// calls harmless.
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
        public void Add(LetterType entity)
        {
            _context.letterTypes.Add(entity);
        }

        public void Edit(LetterType entity)
        {
            // Throws if the code matches no row or more than one row. Otherwise the loaded row
            // takes the incoming values.
            var model = _context.letterTypes.Single(c => c.letterTypeCode == entity.letterTypeCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public IQueryable<LetterType> GetAll()
        {
            return _context.letterTypes.AsNoTracking().AsQueryable();
        }

        public LetterType GetById(int id)
        {
            return _context.letterTypes.FirstOrDefault(p => p.letterTypeCode == id);
        }

        public void Remove(LetterType entity)
        {
            // Only marks the entity as deleted. The row disappears when the context is saved, and
            // EF attaches an untracked entity first.
            _context.letterTypes.Remove(entity);
        }
    }
}
