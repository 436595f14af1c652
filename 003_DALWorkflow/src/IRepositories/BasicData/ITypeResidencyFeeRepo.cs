/*
 * Adds a queryable GetAll to the generic int-keyed repository for residency fee types.
 */
using DAL.Workflow.Entities.BasicData;
using DALTATO.ArchitectureBase.IRepositories;
using System.Linq;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface ITypeResidencyFeeRepo : IGenericRepository<TypeResidencyFee, int>
    {
        IQueryable<TypeResidencyFee> GetAll();
    }
}
