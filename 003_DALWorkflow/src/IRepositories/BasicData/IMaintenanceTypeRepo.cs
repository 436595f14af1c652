/*
 * Adds a queryable GetAll to the generic int-keyed repository for maintenance types.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using DALTATO.ArchitectureBase.IRepositories;
using System.Linq;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IMaintenanceTypeRepo : IGenericRepository<MaintenanceType, int>
    {
        IQueryable<MaintenanceType> GetAll();
    }
}
