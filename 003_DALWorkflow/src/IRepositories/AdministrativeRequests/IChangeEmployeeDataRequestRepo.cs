/*
 * Reads a change-employee-data request as its WfMasterRequest, by id.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IChangeEmployeeDataRequestRepo
    {
        WfMasterRequest GetById(int id);
    }
}
