/*
 * Reads and writes document-type rows through a WorkflowContext that the caller supplies and that
 * this repository disposes along with itself. Add, Remove and Edit only stage changes, and no
 * method here calls SaveChanges, so nothing reaches the database until the context is saved. Most
 * reads use AsNoTracking and return detached objects, which is why Edit reloads the stored row
 * before it copies fields onto it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.BasicData
{
    
    public class DocumentsTypesRepo : IDocumentsTypesRepo
    {
        private WorkflowContext _context;

        public DocumentsTypesRepo(WorkflowContext context)
        {
            _context = context;
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the context only on an explicit Dispose call, and only once; clearing the field
        /// turns a second call into a no-op.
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


        public void Add(DocumentsTypes entity)
        {
            _context.DocumentsTypes.Add(entity);
        }

        public IList<DocumentsTypes> GetAll()
        {
            return _context.DocumentsTypes.AsNoTracking().ToList();
        }

        public DocumentsTypes GetById(int id)
        {
            return _context.DocumentsTypes.AsNoTracking().FirstOrDefault(p => p.DocumentTypeCode == id);
        }

        public void Remove(DocumentsTypes entity)
        {
            _context.DocumentsTypes.Remove(entity);
        }

        /// <summary>
        /// Copies only the two new-hire flags and the modifier audit fields onto the tracked row,
        /// so every other column keeps its stored value. Setting the entry to Modified makes EF
        /// write all of its columns on save.
        /// </summary>
        public void Edit(DocumentsTypes entity, int actionBy, DateTime actionDate)
        {
            var dbEntry = _context.DocumentsTypes.SingleOrDefault(p => p.DocumentTypeCode == entity.DocumentTypeCode);

            dbEntry.ShowInNewHireRequest = entity.ShowInNewHireRequest;
            dbEntry.MandatoryInNewHireRequest = entity.MandatoryInNewHireRequest;

            dbEntry.Audit.ModifiedBy = actionBy;
            dbEntry.Audit.ModificationDate = actionDate;

            _context.Entry(dbEntry).State = EntityState.Modified;
        }

        public void Edit(DocumentsTypes entity)
        {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Returns codes only for types that are both shown and mandatory in a new-hire request, so
        /// a mandatory type that is hidden is left out.
        /// </summary>
        public List<int> GetDocumentsTypeMandatoryCods()
        {
            return _context.DocumentsTypes.Where(p => p.ShowInNewHireRequest).Where(p => p.MandatoryInNewHireRequest).Select(p => p.DocumentTypeCode).ToList();
        }

        /// <summary>
        /// Returns an untracked query that has not run yet, so callers can add filters or paging
        /// before it goes to the database.
        /// </summary>
        public IQueryable<DocumentsTypes> GetDocTypesShowInNewHireRequest()
        {
            return _context.DocumentsTypes.Where(p =>p.ShowInNewHireRequest == true).AsNoTracking().AsQueryable();
        }
    }
}
