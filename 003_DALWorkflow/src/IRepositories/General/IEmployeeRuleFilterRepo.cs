/*
 * Adds a queryable GetAll to the generic int-keyed repository for employee rule filters.
 */
using DAL.Workflow.Entities.General;
using DALTATO.ArchitectureBase.IRepositories;
using System.Linq;

namespace DAL.Workflow.IRepositories.General
{
    public interface IEmployeeRuleFilterRepo : IGenericRepository<EmployeeRuleFilter, int>
    {
        IQueryable<EmployeeRuleFilter> GetAll();
    }
}
