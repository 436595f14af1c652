/*
 * Reads time permission requests and their signature rows, and stages changes to them, through the
 * shared WorkflowContext. There are three kinds of read: untracked queries for lists and display,
 * an untracked load with signatures, and a tracked load for making changes. The writers only stage
 * adds, value copies and removals, so the caller's save commits them together. Remove takes a
 * request's signature rows with it, and SaveRequestSignatures replaces a request's signature set
 * as a whole. The monthly count leaves out refused, closed and cancel-request rows.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using SST.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    /// <summary>
    /// Repository for time permission requests and their signatures; methods only stage changes on
    /// the context, so nothing reaches the database until the caller saves.
    /// </summary>
    public class PermissionRequestRepo : IPermissionRequestRepo
    {
        private readonly WorkflowContext _context;

        public PermissionRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The requests the searching user may see (their own, or those of the employees linked to
        /// them), filtered by the search or matched by its quick-search text, newest first.
        /// </summary>
        public IQueryable<PermissionRequest> GetAll(RequestSearchModel search)
        {
            // This is built as a query and not run here. It becomes a subquery of the final
            // visibility filter, so the user's linked employee codes never load into memory.
            var secUserEmployees = _context.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode);
            IQueryable<PermissionRequest> lstRequests = _context.PermissionRequests.AsNoTracking();
            // The detailed filters apply unless a quick search is asked for with text, so a
            // quick-search flag with empty text falls back to them. Each WhereIf is given the test
            // of whether its search field is set.
            if (!search.IsQuickSearch || string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // The department status condition is not conditional. With DeptPending,
                // DeptAccepted and DeptRefused all false, no request passes, so the caller must
                // set at least one.
                lstRequests = lstRequests
                    .WhereIf(search.SrchMainType.HasValue, p => p.MainType == search.SrchMainType)
                    .WhereIf(search.FromCreationDate.HasValue, p => p.AddDate.Date >= search.FromCreationDate)
                    .WhereIf(search.ToCreationDate.HasValue, p => p.AddDate.Date <= search.ToCreationDate)
                    .WhereIf(search.FromRequestDate.HasValue, p => p.PermissionsDate >= search.FromRequestDate)
                    .WhereIf(search.ToRequestDate.HasValue, p => p.PermissionsDate <= search.ToRequestDate)
                    .WhereIf(search.SrchEmployeeId.HasValue, p => p.EmployeeId == search.SrchEmployeeId)
                    .WhereIf(!string.IsNullOrEmpty(search.SrchSection), p => p.EmployeeCodeNavigation.SectionCode == search.SrchSection)
                    .WhereIf(!string.IsNullOrEmpty(search.SrchDepartment), p => p.EmployeeCodeNavigation.DepartmentCode == search.SrchDepartment)
                    .WhereIf(search.SrchDivisionList != null && search.SrchDivisionList.Any(), p => search.SrchDivisionList.Contains(p.EmployeeCodeNavigation.DivisionCode))
                    .Where(p => (search.DeptPending && p.DepartmentApproval == 0) || (search.DeptAccepted && p.DepartmentApproval == 1) || (search.DeptRefused && p.DepartmentApproval == 2));
            }
            else
            {
                // Quick search matches the text inside the employee's Name, ArabicName or the
                // reason, or as the exact employee id in text form. It skips every status, date
                // and organisation filter.
                lstRequests = lstRequests.Where(p => p.EmployeeCodeNavigation.Name.Contains(search.SrchQuickSearch)
                                                || p.EmployeeCodeNavigation.ArabicName.Contains(search.SrchQuickSearch)
                                                || p.EmployeeId.ToString() == search.SrchQuickSearch
                                                || p.Reason.Contains(search.SrchQuickSearch));
            }
            // Visibility is applied after either branch. A request shows when the searcher added
            // it or when its employee is linked to the searcher in SecurityUserEmployees.
            return lstRequests.Where(p => p.AddBy == search.SrchUserId || secUserEmployees.Contains(p.EmployeeId)).OrderByDescending(p => p.AddDate);
        }

        /// <summary>
        /// Unfiltered and untracked, so callers compose their own filters.
        /// </summary>
        public IQueryable<PermissionRequest> GetAllAsQueryable()
        {
            return _context.PermissionRequests.AsNoTracking();
        }

        /// <summary>The request with its signatures, not tracked.</summary>
        public PermissionRequest GetById(long id)
        {
            return _context.PermissionRequests.AsNoTracking()
                .Include(p => p.PermissionRequestSignatures)
                .FirstOrDefault(p => p.PermissionRequestId == id);
        }

        /// <summary>The request with everything it is shown with, not tracked.</summary>
        public PermissionRequest GetDetails(long id)
        {
            // All the listed navigations load in one query. The result is untracked, so changes
            // made to it are saved only if it is passed to Edit.
            return _context.PermissionRequests.AsNoTracking()
                .Include(p => p.EmployeeCodeNavigation)
                .Include(p => p.CreatedByNavigation)
                .Include(p => p.WfRequestStatus)
                .Include(p => p.HRApprovalStatus)
                .Include(p => p.TimePermissionTypeCodeNavigation)
                .Include(p => p.TimePermissionsKindNavigation)
                .Include(p => p.PermissionRequestSignatures)
                .FirstOrDefault(p => p.PermissionRequestId == id);
        }

        /// <summary>Tracked, with no related data; null when the id is missing.</summary>
        public PermissionRequest GetWithOutSigById(long id)
        {
            // Tracked, so properties changed on the returned row are written by the caller's save.
            return _context.PermissionRequests.FirstOrDefault(p => p.PermissionRequestId == id);
        }

        public void Add(PermissionRequest entity)
        {
            _context.PermissionRequests.Add(entity);
        }

        public void Edit(PermissionRequest entity)
        {
            // Loads the tracked row and copies the entity's scalar values onto it, which marks
            // only changed columns as modified. Related collections such as signatures are not
            // copied; SaveRequestSignatures handles those.
            var stored = _context.PermissionRequests.FirstOrDefault(p => p.PermissionRequestId == entity.PermissionRequestId);
            _context.Entry(stored).CurrentValues.SetValues(entity);
        }

        public void Remove(PermissionRequest entity)
        {
            // The signature rows are staged for removal together with the request, so none is left
            // pointing at it. First throws when no request has the id.
            _context.PermissionRequestSignatures.RemoveRange(_context.PermissionRequestSignatures.Where(p => p.PermissionRequestId == entity.PermissionRequestId));
            _context.PermissionRequests.Remove(_context.PermissionRequests.First(p => p.PermissionRequestId == entity.PermissionRequestId));
        }

        /// <summary>
        /// Replaces the stored signatures of the request by the entity's collection.
        /// </summary>
        public void SaveRequestSignatures(PermissionRequest entity)
        {
            // A zero id means the request has not been saved and has no stored rows, so the delete
            // query is skipped. Otherwise every stored row is replaced by the entity's collection,
            // even rows whose values are unchanged.
            if (entity.PermissionRequestId != 0)
                _context.PermissionRequestSignatures.RemoveRange(_context.PermissionRequestSignatures.Where(p => p.PermissionRequestId == entity.PermissionRequestId));
            _context.PermissionRequestSignatures.AddRange(entity.PermissionRequestSignatures);
        }

        public void SetBaseRequestCanceled(long requestCode)
        {
            // Only sets Closed on the tracked base request. A missing id is ignored, and nothing
            // is written until the caller saves.
            var baseRequest = _context.PermissionRequests.FirstOrDefault(p => p.PermissionRequestId == requestCode);
            if (baseRequest != null)
                baseRequest.Closed = true;
        }

        /// <summary>True when some request cancels this one.</summary>
        public bool TrackCanceledExist(long requestCode)
        {
            // CancelRequestNumber holds the id of the request being cancelled, so any match means
            // a cancel request already exists for it.
            return _context.PermissionRequests.Any(p => p.CancelRequestNumber == requestCode);
        }

        public List<PermissionRequest> GetEmployeePermissionRequests(int employeeId)
        {
            // Returns every request of the employee, whatever its status, untracked.
            return _context.PermissionRequests.AsNoTracking().Where(p => p.EmployeeId == employeeId).ToList();
        }

        /// <summary>
        /// Whether the employee has worked long enough for the request's permission type: months is
        /// the type's HiringFromMonths (null: no limit).
        /// </summary>
        public bool CheckEmployeeHiringFromMonths(PermissionRequest entity, out int? months, int monthsWorked)
        {
            // Projects the nullable HiringFromMonths. When no type has the code, FirstOrDefault
            // also yields null, so an unknown type passes. Example: HiringFromMonths 6 with
            // monthsWorked 5 returns false, with months set to 6.
            months = _context.TimePermissionsTypes.Where(p => p.TimePermissionCode == entity.TimePermissionCode).Select(p => p.HiringFromMonths).FirstOrDefault();
            return !months.HasValue || monthsWorked >= months.Value;
        }

        /// <summary>
        /// The employee's live requests (not refused, closed or cancelled) in the payroll period,
        /// starting on day startPeriod, that holds the date.
        /// </summary>
        public int GetPermissionCountPerMonth(int employeeId, int startPeriod, DateTime permissionsDate)
        {
            // The period starts on day startPeriod of the date's month, or of the month before
            // when the date falls earlier. Example: startPeriod 20 and 10 March give 20 February
            // to 19 March, while 25 March gives 20 March to 19 April.
            DateTime fromDate = new DateTime(permissionsDate.Year, permissionsDate.Month, startPeriod);
            if (permissionsDate.Day < startPeriod)
                fromDate = fromDate.AddMonths(-1);
            DateTime toDate = fromDate.AddMonths(1).AddDays(-1);
            // The count runs in the database. Rows with a non-zero CancelRequestNumber are cancel
            // requests themselves and are left out.
            return _context.PermissionRequests.Count(p => p.EmployeeId == employeeId && p.PermissionsDate >= fromDate && p.PermissionsDate <= toDate
                                                        && p.DepartmentApproval != 2 && p.Closed != true && (p.CancelRequestNumber == null || p.CancelRequestNumber == 0));
        }
    }
}
