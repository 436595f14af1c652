/*
 * Reads a back-to-work request as its WfMasterRequest, by id.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IBackToWorkRequestRepo
    {
        WfMasterRequest GetById(int id);
    }
}
