using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.Helpdesk
{
    public interface IHelpdeskRequestRepo
    {
        WfMasterRequest GetDetails(int id);
        void UpdateWorkItemData(int masterRequestCode, int workItemId, int helpdeskStatusCode, string workItemUrl);
    }
}
