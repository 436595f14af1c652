/*
 * Reads a general request as its WfMasterRequest, by id.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IGeneralRequestRepo
    {
        WfMasterRequest GetById(int id);
    }
}
