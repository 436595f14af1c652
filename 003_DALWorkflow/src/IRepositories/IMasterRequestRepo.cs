using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories
{
    public interface IMasterRequestRepo
    {
        void SaveRequestSignatures(WfMasterRequest entity);
    }
}
