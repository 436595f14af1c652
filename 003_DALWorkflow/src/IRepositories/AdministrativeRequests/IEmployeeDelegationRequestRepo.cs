/*
 * Reads a delegation request through its master request, adds and removes the detail row, and maps
 * a delegation id to its MasterRequestCode.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IEmployeeDelegationRequestRepo
    {
        WfMasterRequest GetById(int id);
        void Add(EmployeeDelegationRequest entity);
        void Remove(EmployeeDelegationRequest entity);
        int GetMasterRequestCodeByDelegationId(int delegationId);
    }
}
