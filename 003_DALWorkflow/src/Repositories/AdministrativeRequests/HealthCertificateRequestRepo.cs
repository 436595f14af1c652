using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Repository for health certificate requests; each WfMasterRequest carries one HealthCertificateRequest detail with its certificate type; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class HealthCertificateRequestRepo : MasterRequestRepo, IHealthCertificateRequestRepo
    {
        public HealthCertificateRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public new WfMasterRequest GetDetails(int id)
        {
            return base.GetDetails(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.HealthCertificateRequestNavigations)
                    .ThenInclude(p => p.HealthCertificateTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.HealthCertificateRequestNavigations)
                    .ThenInclude(p => p.HealthCertificateTypeCodeNavigation)
                .FirstOrDefault();
        }
    }
}
