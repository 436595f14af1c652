using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.Models;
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
                .Include(p => p.EmployeeCodeNavigation)
                .Include(p => p.CreatedByNavigation)
                .Include(p => p.WfRequestStatus)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.WfMasterRequestsFiles)
                .Include(p => p.WfMasterRequestsSignatures).ThenInclude(p => p.UserCodeNavigation).ThenInclude(p => p.EmployeeCodeNavigation)
                .Include(p => p.HealthCertificateRequestNavigations)
                    .ThenInclude(p => p.HealthCertificateTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.HealthCertificateRequestNavigations)
                    .ThenInclude(p => p.HealthCertificateTypeCodeNavigation)
                .FirstOrDefault();
        }

        public IQueryable<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return base.GetAll(search);
        }

        /// <summary>
        /// A request to change: tracked, with its signatures, files and certificate detail, its
        /// parent's too.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.WfMasterRequestsFiles)
                .Include(p => p.HealthCertificateRequestNavigations)
                    .ThenInclude(p => p.HealthCertificateTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.HealthCertificateRequestNavigations)
                .FirstOrDefault();
        }

        public WfMasterRequest GetWithOutSigById(int id)
        {
            return GetMasterRequestWithOutSigById(id)
                .Include(p => p.HealthCertificateRequestNavigations)
                    .ThenInclude(p => p.HealthCertificateTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.HealthCertificateRequestNavigations)
                .FirstOrDefault();
        }

        /// <summary>
        /// Stages the request's certificate detail as new (with the request, when that is not staged yet).
        /// </summary>
        public new void Add(WfMasterRequest entity)
        {
            _context.HealthCertificateRequests.Add(entity.HealthCertificateRequestNavigations);
        }

        /// <summary>
        /// Stages the request's certificate detail, under the request's code, as changed.
        /// </summary>
        public new void Edit(WfMasterRequest entity)
        {
            entity.HealthCertificateRequestNavigations.MasterRequestCode = entity.MasterRequestCode;
            _context.HealthCertificateRequests.Update(entity.HealthCertificateRequestNavigations);
        }

        /// <summary>
        /// Stages the removal of the request's certificate detail.
        /// </summary>
        public new void Remove(WfMasterRequest entity)
        {
            _context.HealthCertificateRequests.Remove(entity.HealthCertificateRequestNavigations);
        }
    }
}
