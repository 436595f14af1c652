/*
 * Declares one lookup by int id that returns the shared master request entity.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface ITransferRequestFromDepartmentRepo
    {
        WfMasterRequest GetById(int id);
    }
}
