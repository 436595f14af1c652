/*
 * Adds a queryable GetAll to the generic int-keyed repository for letter authorities.
 */
using DAL.Workflow.Entities.BasicData;
using DALTATO.ArchitectureBase.IRepositories;
using System.Linq;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface ILetterAuthorityRepo : IGenericRepository<LetterAuthority, int>
    {
        IQueryable<LetterAuthority> GetAll();
    }
}
