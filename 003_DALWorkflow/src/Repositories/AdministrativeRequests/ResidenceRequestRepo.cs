using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Repository for residence requests; each WfMasterRequest carries one ResidenceRequest detail with
    /// its residence type; a request on another one (MainType above 0) reads its parent's detail.
    /// </summary>
    public class ResidenceRequestRepo : MasterRequestRepo, IResidenceRequestRepo
    {
        public ResidenceRequestRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// The residence requests of the search (see MasterRequestRepo.GetAll), created in the searched
        /// creation dates.
        /// </summary>
        public IQueryable<WfMasterRequest> GetAll(RequestSearchModel search)
        {
            return base.GetAll(search)
                .WhereIf(search.FromCreationDate.HasValue, p => p.CreationDate >= search.FromCreationDate)
                .WhereIf(search.ToCreationDate.HasValue, p => p.CreationDate <= search.ToCreationDate);
        }

        /// <summary>
        /// A request to show: its employee, creator, state, track, request type, files, signers (with
        /// their employees and files) and residence detail, its parent's too.
        /// </summary>
        public new WfMasterRequest GetDetails(int id)
        {
            return base.GetDetails(id)
                .Include(p => p.EmployeeCodeNavigation)
                .Include(p => p.CreatedByNavigation)
                .Include(p => p.WfRequestStatus)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.WfMasterRequestsFiles)
                .Include(p => p.WfMasterRequestsSignatures).ThenInclude(p => p.UserCodeNavigation).ThenInclude(p => p.EmployeeCodeNavigation)
                .Include(p => p.WfMasterRequestsSignatures).ThenInclude(p => p.MasterRequestsSignatureFiles)
                .Include(p => p.ResidenceRequestNavigations).ThenInclude(p => p.ResidenceTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation).ThenInclude(p => p.ResidenceRequestNavigations).ThenInclude(p => p.ResidenceTypeCodeNavigation)
                .FirstOrDefault();
        }

        /// <summary>
        /// A request to change: tracked, with its signatures, files and residence detail, its parent's too.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.WfMasterRequestsFiles)
                .Include(p => p.ResidenceRequestNavigations).ThenInclude(p => p.ResidenceTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation).ThenInclude(p => p.ResidenceRequestNavigations).ThenInclude(p => p.ResidenceTypeCodeNavigation)
                .FirstOrDefault();
        }

        public WfMasterRequest GetWithOutSigById(int id)
        {
            return GetMasterRequestWithOutSigById(id)
                .Include(p => p.ResidenceRequestNavigations).ThenInclude(p => p.ResidenceTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation).ThenInclude(p => p.ResidenceRequestNavigations).ThenInclude(p => p.ResidenceTypeCodeNavigation)
                .FirstOrDefault();
        }

        public void Add(ResidenceRequest entity)
        {
            _context.ResidenceRequests.Add(entity);
        }

        public void Edit(ResidenceRequest entity)
        {
            _context.ResidenceRequests.Update(entity);
        }

        /// <summary>
        /// Stages the removal of the request's residence detail.
        /// </summary>
        public new void Remove(WfMasterRequest entity)
        {
            _context.ResidenceRequests.Remove(entity.ResidenceRequestNavigations);
        }

        /// <summary>
        /// The employees linked to the user, in the divisions, HR states and general type given (each
        /// filter only when given).
        /// </summary>
        public List<Employee> GetEmployees(int userCode, List<string> divisionCodeList, List<byte> hrStatusCodeList, byte? generalTypeCode)
        {
            var userEmployees = _context.SecurityUserEmployees.Where(p => p.SecurityUserCode == userCode).Select(p => p.EmployeeCode);
            return _context.Employees.AsNoTracking()
                .Where(p => userEmployees.Contains(p.EmployeeCode))
                .WhereIf(divisionCodeList != null && divisionCodeList.Any(), p => divisionCodeList.Contains(p.DivisionCode))
                .WhereIf(hrStatusCodeList != null && hrStatusCodeList.Any(), p => p.HRStatusCode.HasValue && hrStatusCodeList.Contains(p.HRStatusCode.Value))
                .WhereIf(generalTypeCode.HasValue, p => p.GeneralTypeCode == generalTypeCode)
                .ToList();
        }

        /// <summary>
        /// The employees who have a residence request of the type that is not refused or cancelled.
        /// </summary>
        public List<int> GetRequestEmployeeCodes(int residenceTypeCode)
        {
            return _context.WfMasterRequests
                .Where(p => p.RequestTypeCode == (int)RequestType.ResidenceRequest && p.EmployeeCode.HasValue && p.DepartmentApproval != 2 && p.Canceled != true
                    && p.ResidenceRequestNavigations.ResidenceTypeCode == residenceTypeCode)
                .Select(p => p.EmployeeCode.Value).Distinct().ToList();
        }

        public IQueryable<EmployeesExtend> GetEmployeeExtend()
        {
            return _context.EmployeesExtend.AsNoTracking();
        }
    }
}
