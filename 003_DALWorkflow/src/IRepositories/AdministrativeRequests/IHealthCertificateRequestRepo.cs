using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IHealthCertificateRequestRepo
    {
        WfMasterRequest GetDetails(int id);
    }
}
