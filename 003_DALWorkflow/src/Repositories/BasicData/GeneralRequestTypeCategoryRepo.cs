/*
 * Stages changes to general request type categories and their audit data in a context supplied by
 * the caller. GetAll returns an untracked query, while GetById returns a tracked row. Edit keeps
 * the original creation audit values and takes every other value from the caller's object.
 */
using System;
using System.Linq;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Repositories.BasicData
{
    
    public class GeneralRequestTypeCategoryRepo : IGeneralRequestTypeCategoryRepo
    {
        private WorkflowContext _context;

        public GeneralRequestTypeCategoryRepo(WorkflowContext context)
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


        public void Add(GeneralRequestTypeCategory entity)
        {
            _context.GeneralRequestTypeCategories.Add(entity);
        }

        public IQueryable<GeneralRequestTypeCategory> GetAll()
        {
            return _context.GeneralRequestTypeCategories.AsNoTracking().AsQueryable();
        }

        /// <summary>
        /// Unlike GetAll, this read is tracked, so the returned row can be changed or removed
        /// through the same context.
        /// </summary>
        public GeneralRequestTypeCategory GetById(int id)
        {
            return _context.GeneralRequestTypeCategories.FirstOrDefault(p => p.GeneralRequestTypeCategoryCode == id);
        }

        /// <summary>
        /// Loads the stored row with its Audit and copies the stored creator and creation date into
        /// the incoming Audit, which changes the caller's object, so those values survive the
        /// overwrite. It then applies values to the row and to its Audit separately, because
        /// SetValues copies only scalar properties and skips the nested Audit.
        /// </summary>
        public void Edit(GeneralRequestTypeCategory entity)
        {
            var dbEntry = _context.GeneralRequestTypeCategories.Include(x => x.Audit).Single(c => c.GeneralRequestTypeCategoryCode == entity.GeneralRequestTypeCategoryCode);
            entity.Audit.CreationDate = dbEntry.Audit.CreationDate;
            entity.Audit.CreatedBy = dbEntry.Audit.CreatedBy;

            _context.Entry(dbEntry).CurrentValues.SetValues(entity);
            _context.Entry(dbEntry.Audit).CurrentValues.SetValues(entity.Audit);

        }

        public void Remove(GeneralRequestTypeCategory entity)
        {
            _context.GeneralRequestTypeCategories.Remove(entity);
        }
    }
}
