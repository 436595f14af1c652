/*
 * Stages adds, edits and removals of residency fee types on the context it was given, and disposes
 * of that context along with itself. Changes reach the database only when something saves the
 * context. Edit copies values onto a tracked row, GetById returns a tracked row, and GetAll reads
 * untracked.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    /// <summary>
    /// Repository for residency fee types; it stages changes and never saves anything itself.
    /// </summary>
    public class TypeResidencyFeeRepo : ITypeResidencyFeeRepo
    {
        WorkflowContext _context;
        public TypeResidencyFeeRepo(WorkflowContext context)
        {
            _context = context;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing here ends the context for anything else holding the same instance; setting the
        /// field to null makes a second Dispose call do nothing.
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

        public void Add(TypeResidencyFee entity)
        {
            _context.TypeResidencyFees.Add(entity);
        }

        public void Edit(TypeResidencyFee entity)
        {
            // Single throws when no row has the code, or more than one does; SetValues then copies
            // the incoming values onto the tracked row, and only changed properties are marked
            // modified.
            var model = _context.TypeResidencyFees.Single(c => c.TypeResidencyFeeCode == entity.TypeResidencyFeeCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public IQueryable<TypeResidencyFee> GetAll()
        {
            return _context.TypeResidencyFees.AsNoTracking().AsQueryable();
        }

        public TypeResidencyFee GetById(int id)
        {
            // Unlike GetAll, the row comes back tracked, so edits to it are stored when the
            // context is saved; null when the code is absent.
            return _context.TypeResidencyFees.FirstOrDefault(p => p.TypeResidencyFeeCode == id);
        }

        public void Remove(TypeResidencyFee entity)
        {
            _context.TypeResidencyFees.Remove(entity);
        }
    }
}
