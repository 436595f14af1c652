using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using SST.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Resignation requests (WF_ResignationRequest) with their signatures. A request is normal
    /// (main type 0) or the cancellation of another (main type 1, CancelRequestNumber naming it).
    /// </summary>
    public class ResignationRequestRepo : IResignationRequestRepo
    {
        private const byte Pending = 0, Refused = 2, Normal = 0, Canceled = 1;
        private readonly WorkflowContext _context;

        public ResignationRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The requests that the searching user added or that are for the user's own employee, of
        /// the main type asked for, newest first, read-only with what the list shows.
        /// </summary>
        public IQueryable<ResignationRequest> GetAll(RequestSearchModel model)
        {
            var employeeCode = _context.SecurityUsers.Where(p => p.SecurityUserCode == model.SrchUserId).Select(p => p.EmployeeCode);
            return Details().AsNoTracking()
                .Where(p => p.CreatedBy == model.SrchUserId || employeeCode.Contains(p.EmployeeCode))
                .WhereIf(model.SrchMainType.HasValue, p => p.MainType == model.SrchMainType)
                .WhereIf(model.SrchEmployeeId.HasValue, p => p.EmployeeCode == model.SrchEmployeeId)
                .OrderByDescending(p => p.ResignationRequestCode);
        }

        /// <summary>
        /// Whether the request has a cancellation request.
        /// </summary>
        public bool TrackCanceledExist(int id)
        {
            return _context.ResignationRequests.AsNoTracking().Any(p => p.CancelRequestNumber == id && p.MainType == Canceled);
        }

        public ResignationRequest GetDetails(int id)
        {
            return Details().AsNoTracking().FirstOrDefault(p => p.ResignationRequestCode == id);
        }

        /// <summary>
        /// The files the signers of the request's disclaimer attached.
        /// </summary>
        public List<RequestSignaturesFile> GetSignaturesFile(int id)
        {
            return _context.RequestSignaturesFiles.AsNoTracking().Where(p => p.RequestCode == id && p.RequestTypeCode == (int)RequestType.Disclaimer).ToList();
        }

        public ResignationRequest GetById(int id)
        {
            return _context.ResignationRequests.Include(p => p.ResignationRequestSignatures).FirstOrDefault(p => p.ResignationRequestCode == id);
        }

        public ResignationRequest GetWithOutSigById(int id)
        {
            return _context.ResignationRequests.AsNoTracking().FirstOrDefault(p => p.ResignationRequestCode == id);
        }

        public void Add(ResignationRequest entity)
        {
            _context.ResignationRequests.Add(entity);
        }

        /// <summary>
        /// Stages the request's own values; its signatures are SaveRequestSignatures' business.
        /// </summary>
        public void Edit(ResignationRequest entity)
        {
            var stored = _context.ResignationRequests.Single(p => p.ResignationRequestCode == entity.ResignationRequestCode);
            _context.Entry(stored).CurrentValues.SetValues(entity);
        }

        public void Remove(ResignationRequest entity)
        {
            _context.ResignationRequestSignatures.RemoveRange(entity.ResignationRequestSignatures ?? new List<ResignationRequestSignature>());
            _context.ResignationRequests.Remove(entity);
        }

        /// <summary>
        /// Stages the request's signatures in place of those stored (a new request has none).
        /// </summary>
        public void SaveRequestSignatures(ResignationRequest entity)
        {
            if (entity.ResignationRequestCode > 0)
                _context.ResignationRequestSignatures.RemoveRange(_context.ResignationRequestSignatures.Where(p => p.ResignationRequestCode == entity.ResignationRequestCode));
            foreach (var signature in entity.ResignationRequestSignatures)
            {
                if (_context.Entry(signature).State == EntityState.Detached)
                    _context.ResignationRequestSignatures.Add(signature);
            }
        }

        /// <summary>
        /// Closes the request that a cancellation request was made for.
        /// </summary>
        public void SetBaseRequestCanceled(int id)
        {
            var request = _context.ResignationRequests.Single(p => p.ResignationRequestCode == id);
            request.Closed = true;
        }

        /// <summary>
        /// The employee's other normal requests, not refused, for the same resignation date.
        /// </summary>
        public int CheckDuplicateResignationRequest(ResignationRequest entity)
        {
            return Others(entity).Count(p => p.ResignationDate.Date == entity.ResignationDate.Date);
        }

        /// <summary>
        /// The employee's other normal requests still pending.
        /// </summary>
        public int CheckHavePendeningReqest(ResignationRequest entity)
        {
            return Others(entity).Count(p => p.DepartmentApproval == Pending);
        }

        /// <summary>
        /// Whether the employee made another normal request, not refused, this month.
        /// </summary>
        public bool CheckLastRequestInCurrentMonth(ResignationRequest entity)
        {
            var monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            return Others(entity).Any(p => p.CreationDate >= monthStart && p.CreationDate < monthStart.AddMonths(1));
        }

        private IQueryable<ResignationRequest> Others(ResignationRequest entity)
        {
            return _context.ResignationRequests.AsNoTracking()
                .Where(p => p.EmployeeCode == entity.EmployeeCode && p.ResignationRequestCode != entity.ResignationRequestCode && p.MainType == Normal && p.DepartmentApproval != Refused);
        }

        private IQueryable<ResignationRequest> Details()
        {
            return _context.ResignationRequests
                .Include(p => p.EmployeesCodeNavigation)
                .Include(p => p.CreatorUserNavigation)
                .Include(p => p.ResignationReasonCodeNavigation)
                .Include(p => p.DepartmentApprovalStatusNavigation)
                .Include(p => p.HRApprovalStatusNavigation)
                .Include(p => p.DisclaimerDepartmentApprovalNavigation)
                .Include(p => p.ResignationRequestSignatures).ThenInclude(p => p.SecurityUserNavigation).ThenInclude(p => p.EmployeeCodeNavigation);
        }
    }
}
