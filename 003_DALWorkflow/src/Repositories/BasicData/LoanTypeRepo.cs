/*
 * Manages LoanTypes together with their detail and split child rows in the injected
 * WorkflowContext. Reads either eager-load the child collections into tracked lists or return an
 * untracked query. Edit and Remove replace or delete the child rows along with the parent, but
 * they only stage the changes, so the caller must save the context. Dispose also disposes the
 * context.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.BasicData
{
    public class LoanTypeRepo : ILoanTypeRepo
    {
        WorkflowContext _context;

        public LoanTypeRepo(WorkflowContext context)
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
        public IEnumerable<LoanType> GetAll()
        {
            // Loads the detail children eagerly, keeps only visible types and materializes the
            // list, so the context must still be open here.
            return _context.LoanTypes.Include(x=>x.LoanTypeDetialsNavigation).Where(x=>x.IsVisible).ToList();
        }
        public LoanTypeDetials GetLoanTypeDetails(int id)
        {
            return _context.LoanTypeDetials.FirstOrDefault(p => p.LoanTypeCode == id);
        }

        public IQueryable<LoanType> GetAllQueryable()
        {
            // Untracked, and it skips the IsVisible filter and the child includes.
            return _context.Set<LoanType>().AsNoTracking().AsQueryable();
        }

        public LoanType GetById(int id)
        {
            // Single throws when no loan type has this code. Both child collections come back
            // loaded.
            return _context.LoanTypes
                .Include(x => x.LoanTypeDetialsNavigation)
                .Include(p => p.LoanTypeSplitNavigation).
                Single(p => p.LoanTypeCode == id);
        }
        public LoanType GetByLoanTypeById(int id)
        {
            return _context.LoanTypes
                .Include(x => x.LoanTypeDetialsNavigation)
                .Include(p => p.LoanTypeSplitNavigation).
                Single(p => p.LoanTypeCode == id);
        }
        public List<LoanTypeSplit> GetLoanTypeSplit(int id)
        {
            return _context.LoanTypeSplit.Where(p => p.LoanTypeCode == id).ToList();
        }
        public void Add(LoanType entity)
        {
            _context.LoanTypes.Add(entity);
        }

        public void Edit(LoanType entity)
        {
            // Loads the stored type with both child collections so that the old child rows can be
            // deleted.
            var model = _context.LoanTypes.Include(x => x.LoanTypeDetialsNavigation).Include(x => x.LoanTypeSplitNavigation).Single(e => e.LoanTypeCode == entity.LoanTypeCode);
            _context.LoanTypeDetials.RemoveRange(model.LoanTypeDetialsNavigation);
            // Both navigation collections on the incoming entity must be non-null. Their rows are
            // added as new rows and replace the old ones.
            if (entity.LoanTypeDetialsNavigation.Any()) {
                _context.LoanTypeDetials.AddRange(entity.LoanTypeDetialsNavigation);
            }
            _context.LoanTypeSplit.RemoveRange(model.LoanTypeSplitNavigation);
            if (entity.LoanTypeSplitNavigation.Any()) {

                // Links each new split to the parent code. For example, 3 stored splits and 2
                // incoming ones give 3 deletes and 2 inserts, each with LoanTypeCode set to the
                // parent code.
                foreach (var item in entity.LoanTypeSplitNavigation)
                {
                    item.LoanTypeCode = entity.LoanTypeCode;
                }

                _context.LoanTypeSplit.AddRange(entity.LoanTypeSplitNavigation);
            }

            // Copies only the parent's own property values; the child collections were replaced
            // above.
            _context.Entry(model).CurrentValues.SetValues(entity);
        }
        public void Remove(LoanType entity)
        {
            // Child rows are staged for deletion before the parent. Only children loaded into
            // these collections are removed, as with an entity from GetById.
            _context.LoanTypeDetials.RemoveRange(entity.LoanTypeDetialsNavigation);
            _context.LoanTypeSplit.RemoveRange(entity.LoanTypeSplitNavigation);
            _context.LoanTypes.Remove(entity);
        }

        public LoanTypeDetials GetLoanTypeDetials(int id)
        {
            return _context.LoanTypeDetials.FirstOrDefault(p => p.LoanTypeCode == id);
        }

        public List<LoanType> GetLoanTypes()
        {
            return _context.LoanTypes.Include(x=>x.LoanTypeDetialsNavigation).Where(w=>w.IsVisible).ToList();
        }
    }
}
