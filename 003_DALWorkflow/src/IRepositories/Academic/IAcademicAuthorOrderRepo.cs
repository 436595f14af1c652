/*
 * Plain data access for author orders. GetAll returns a deferred IQueryable for further filtering;
 * the rest work by id or by entity.
 */
using DAL.Workflow.Entities.Academic;
using System.Linq;

namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicAuthorOrderRepo
    {
        IQueryable<Academic_AuthorOrder> GetAll();
        Academic_AuthorOrder GetById(int id);
        void Add(Academic_AuthorOrder entity);
        void Edit(Academic_AuthorOrder entity);
        void Remove(Academic_AuthorOrder entity);
    }
}
