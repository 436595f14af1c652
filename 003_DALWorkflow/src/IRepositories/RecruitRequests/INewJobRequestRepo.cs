using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewJobRequestRepo
    {
        WfMasterRequest GetById(int id);
    }
}
