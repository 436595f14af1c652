/*
 * Keeps author orders in the shared WorkflowContext. GetAll gives a read-only query, and GetById
 * and Edit match on AuthorOrderCode. Each write only stages a change that the context's owner must
 * save.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicAuthorOrderRepo : IAcademicAuthorOrderRepo
    {
        private readonly WorkflowContext _context;

        public AcademicAuthorOrderRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<Academic_AuthorOrder> GetAll()
        {
            // Results are untracked, so changing one has no effect on save; edits go through Edit,
            // which loads its own tracked copy.
            return _context.AcademicAuthorOrders.AsNoTracking();
        }

        public Academic_AuthorOrder GetById(int id)
        {
            return _context.AcademicAuthorOrders.FirstOrDefault(p => p.AuthorOrderCode == id);
        }

        public void Add(Academic_AuthorOrder entity)
        {
            _context.AcademicAuthorOrders.Add(entity);
        }

        public void Edit(Academic_AuthorOrder entity)
        {
            var model = _context.AcademicAuthorOrders.Single(p => p.AuthorOrderCode == entity.AuthorOrderCode);
            _context.Entry(model).CurrentValues.SetValues(entity);
        }

        public void Remove(Academic_AuthorOrder entity)
        {
            // An untracked entity with its key set is attached and marked Deleted.
            _context.AcademicAuthorOrders.Remove(entity);
        }
    }
}
