/*
 * Works on the LetterAuthorities set of the injected WorkflowContext, where LetterAuthorityCode
 * identifies each row. Add, Edit and Remove only change what the context tracks, and nothing is
 * written until the caller saves the context. Dispose also disposes that context, so later calls
 * fail.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    public class LetterAuthorityRepo : ILetterAuthorityRepo
    {
        WorkflowContext _context;
        public LetterAuthorityRepo(WorkflowContext context)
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
            if (!disposing)
                return;
            if (_context == null)
                return;
            _context.Dispose();
            _context = null;

        }
        public void Add(LetterAuthority entity)
        {
            _context.LetterAuthorities.Add(entity);
        }

        public void Edit(LetterAuthority entity)
        {
            // Throws when no row, or more than one row, has the code. The tracked row then takes
            // the incoming property values through SetValues.
            var model = _context.LetterAuthorities.Single(c => c.LetterAuthorityCode == entity.LetterAuthorityCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public IQueryable<LetterAuthority> GetAll()
        {
            // The query is deferred and untracked. It must be enumerated before Dispose, because
            // Dispose releases the context.
            return _context.LetterAuthorities.AsNoTracking().AsQueryable();
        }

        public LetterAuthority GetById(int id)
        {
            // Returns null when no row matches, whereas Edit throws in that case.
            return _context.LetterAuthorities.FirstOrDefault(p => p.LetterAuthorityCode == id);
        }

        public void Remove(LetterAuthority entity)
        {
            _context.LetterAuthorities.Remove(entity);
        }
    }
}
