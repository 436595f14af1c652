/*
 * Adds a queryable GetAll to the generic int-keyed repository for general types.
 */
using DAL.Workflow.Entities;
using DALTATO.ArchitectureBase.IRepositories;
using System.Linq;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IGeneralTypeRepo : IGenericRepository<GeneralTypes, int>
    {
        IQueryable<GeneralTypes> GetAll();
    }
}
