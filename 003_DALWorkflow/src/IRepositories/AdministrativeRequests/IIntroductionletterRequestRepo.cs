/*
 * Reads an introduction-letter request as its WfMasterRequest, by id.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IIntroductionletterRequestRepo
    {
        WfMasterRequest GetById(int id);
    }
}
