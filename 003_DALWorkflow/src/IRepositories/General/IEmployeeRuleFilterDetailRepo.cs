/*
 * Adds a queryable GetAll to the generic int-keyed repository for employee rule filter details.
 */
using DAL.Workflow.Entities.General;
using DALTATO.ArchitectureBase.IRepositories;
using System.Linq;

namespace DAL.Workflow.IRepositories.General
{
    public interface IEmployeeRuleFilterDetailRepo : IGenericRepository<EmployeeRuleFilterDetail, int>
    {
        IQueryable<EmployeeRuleFilterDetail> GetAll();
    }
}
