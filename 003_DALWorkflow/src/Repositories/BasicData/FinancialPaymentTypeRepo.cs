/*
 * Stages adds, edits and removals of financial payment types in a WorkflowContext supplied by the
 * caller and reads them back as detached lists. Edit loads the tracked row and overwrites its
 * scalar values from the incoming object, so callers may pass an untracked copy. The two list
 * queries filter the same set, one by the different-track flag and the other by RelatedTo. The
 * context is disposed along with the repository.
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
    
    public class FinancialPaymentTypeRepo : IFinancialPaymentTypeRepo
    {
        private WorkflowContext _context;

        public FinancialPaymentTypeRepo(WorkflowContext context)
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


        public void Add(FinancialPaymentType entity)
        {
            _context.FinancialPaymentTypes.Add(entity);
        }

        public IEnumerable<FinancialPaymentType> GetAll()
        {
            return _context.FinancialPaymentTypes.AsNoTracking().ToList();
        }

        public FinancialPaymentType GetById(int id)
        {
            return _context.FinancialPaymentTypes.AsNoTracking().FirstOrDefault(p => p.FinancialPaymentTypeCode == id);
        }

        /// <summary>
        /// Single throws if no row has the code. SetValues copies matching scalar properties, and
        /// EF marks only the ones whose values changed for update.
        /// </summary>
        public void Edit(FinancialPaymentType entity)
        {
            var dbEntry = _context.FinancialPaymentTypes.Single(c => c.FinancialPaymentTypeCode == entity.FinancialPaymentTypeCode);

            _context.Entry(dbEntry).CurrentValues.SetValues(entity); 
            
        }

        /// <summary>
        /// A detached instance passed here is attached and marked Deleted, so it is removed on the
        /// next save.
        /// </summary>
        public void Remove(FinancialPaymentType entity)
        {
            _context.FinancialPaymentTypes.Remove(entity);
        }


        /// <summary>
        /// With the default argument this returns the types flagged for a different track; passing
        /// false returns all the others.
        /// </summary>
        public List<FinancialPaymentType> GetFinancialPaymentTypeThatHaveDifferentTrack(bool haveDifferentTrack = true)
        {
            return _context.FinancialPaymentTypes.AsNoTracking()
                .Where(p => p.HaveDifferentTrack == haveDifferentTrack).ToList();
        }


        /// <summary>
        /// This overload shares the name but filters on RelatedTo and ignores the flag; for
        /// example, relatedTo 3 returns every type whose RelatedTo equals 3.
        /// </summary>
        public List<FinancialPaymentType> GetFinancialPaymentTypeThatHaveDifferentTrack(int relatedTo)
        {
            return _context.FinancialPaymentTypes.AsNoTracking()
               .Where(p => p.RelatedTo == relatedTo).ToList();
        }
    }
}
