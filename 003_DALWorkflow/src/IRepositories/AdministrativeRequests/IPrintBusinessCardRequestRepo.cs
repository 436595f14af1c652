/*
 * Reads a business-card printing request as its WfMasterRequest, by id.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IPrintBusinessCardRequestRepo
    {
        WfMasterRequest GetById(int id);
    }
}
