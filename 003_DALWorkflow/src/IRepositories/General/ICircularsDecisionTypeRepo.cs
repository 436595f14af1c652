/*
 * Adds a queryable GetAll to the generic int-keyed repository for circulars decision types.
 */
using DAL.Workflow.Entities.General;
using DALTATO.ArchitectureBase.IRepositories;
using System.Linq;

namespace DAL.Workflow.IRepositories.General
{
    public interface ICircularsDecisionTypeRepo : IGenericRepository<CircularsDecisionType, int>
    {
        IQueryable<CircularsDecisionType> GetAll();
    }
}
