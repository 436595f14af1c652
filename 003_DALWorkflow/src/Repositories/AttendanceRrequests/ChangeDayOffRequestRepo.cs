/*
 * Entity Framework Core repository for change-day-off requests that stages inserts, edits,
 * removals and signature changes on a shared WorkflowContext and builds the queries used to list
 * and read them. None of these methods calls SaveChanges, so staged changes take effect only when
 * the caller saves the context. Listing runs GetAll into GetAllQueryable, which applies either the
 * detailed filter chain or ApplayQuickSearch and then limits rows to those the searching user may
 * see. Read methods differ mainly in tracking and in which related rows they eager-load.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Helpers;
using DAL.Workflow.IRepositories.AttendanceRrequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using SST.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.Repositories.AttendanceRrequests
{
    public class ChangeDayOffRequestRepo : IChangeDayOffRequestRepo
    {
        /// <summary>
        /// Injected context shared by every method here; the tracked entities and pending changes
        /// it holds are what the caller eventually saves.
        /// </summary>
        private WorkflowContext _context;

        public ChangeDayOffRequestRepo(WorkflowContext context)
        {
            _context = context;

        }

        public void Add(Wf_ChangeDayoffRequest entity)
        {
            this._context.ChangeDayoffRequests.Add(entity);
        }

        public void Edit(Wf_ChangeDayoffRequest entity)
        {
            // Expects a stored row with the entity's id; the tracked copy is loaded and its scalar
            // values overwritten from the passed entity, so only differing columns are marked
            // modified and navigation collections are not copied.
            var r = _context.ChangeDayoffRequests.FirstOrDefault(p => p.ChangeDayoffRequestId == entity.ChangeDayoffRequestId);
            _context.Entry(r).CurrentValues.SetValues(entity);
        }

        public IQueryable<Wf_ChangeDayoffRequest> GetAll(RequestSearchModel search)
        {
            // Sets newest-first by RecordAddDate on the search model before building the query,
            // which GetAllQueryable also orders the same way at its end.
            search.SetSortByCustomColumn("RecordAddDate", SST.ExtensionMethods.Paging.SortDirection.Descending);

            return GetAllQueryable(search);
        }

        public IQueryable<Wf_ChangeDayoffRequest> GetAllQueryable(RequestSearchModel search)
        {
            // Employee codes linked to the searching user; used at the end as a subquery so
            // requests for those employees stay visible.
            var secUserEmployees = _context.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).AsNoTracking().Select(p => p.EmployeeCode).AsQueryable();
            var secUserIds = _context.SecurityUsers.Where(p => secUserEmployees.Contains(p.EmployeeCode.Value)).AsNoTracking().Select(p => p.SecurityUserCode).AsQueryable();
            var lstRequests = GetAsQueryable();
            // Detailed filters apply when quick search is off or its text is empty; otherwise the
            // quick-search branch below runs instead.
            if (!search.IsQuickSearch || string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Each WhereIf adds its predicate only when its condition is true, so unset
                // criteria do not filter. The approval Where is unconditional: a row survives only
                // if the flag for its DepartmentApproval value is set (0 pending, 1 accepted, 2
                // refused), so with all three flags false the result is empty. Both creation-date
                // bounds compare RecordAddDate's date part. The two signature-date bounds are
                // checked by separate Any calls, so one signature can meet the lower bound and
                // another the upper.
                lstRequests = lstRequests
               .WhereIf(search.SrchMainType.HasValue, p => (int)p.MainType == search.SrchMainType)
               .WhereIf(search.FromCreationDate.HasValue, p => p.RecordAddDate.Date >= search.FromCreationDate)
               .WhereIf(search.ToRequestDate.HasValue, p => p.RecordAddDate.Date <= search.ToRequestDate)
               .WhereIf(search.SrchEmployeeId.HasValue, p => p.EmployeeId == search.SrchEmployeeId)
               .WhereIf(search.SrchDivisionList != null && search.SrchDivisionList.Any(), p => search.SrchDivisionList.Contains(p.Employees.DivisionCode))
               .WhereIf(!string.IsNullOrEmpty(search.SrchDepartment), p => p.Employees.DepartmentCode == search.SrchDepartment)
               .WhereIf(!string.IsNullOrEmpty(search.SrchSection), p => p.Employees.SectionCode == search.SrchSection)
               .Where(p => (search.DeptPending && p.DepartmentApproval == 0) || (search.DeptAccepted && p.DepartmentApproval == 1) || (search.DeptRefused && p.DepartmentApproval == 2))
               .WhereIf(search.SrchSignatureFromDate.HasValue, p => p.ChangeDayoffRequestSignatureCodeNavigation.Any(x => x.SignatureDate >= search.SrchSignatureFromDate))
               .WhereIf(search.SrchSignatureToDate.HasValue, p => p.ChangeDayoffRequestSignatureCodeNavigation.Any(x => x.SignatureDate <= search.SrchSignatureToDate))
               .AsNoTracking()
               .AsQueryable();
            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                lstRequests = ApplayQuickSearch(search, lstRequests);
            }

            // Visibility rule: keeps requests the user created or that belong to an employee
            // linked to that user, then orders newest first.
            lstRequests = lstRequests.Where(p => p.RecordAddBy == search.SrchUserId || secUserEmployees.Contains(p.EmployeeId)).OrderByDescending(x => x.RecordAddDate);
            return lstRequests;
        }

        public IQueryable<Wf_ChangeDayoffRequest> ApplayQuickSearch(RequestSearchModel search, IQueryable<Wf_ChangeDayoffRequest> lstRequests)
        {
            DateTime? dateNewFromat = null;
            // Only text in exact year-month-day form becomes a date; anything else leaves
            // dateNewFromat null, so the two date comparisons cannot match and only the text
            // comparisons decide.
            if (DateTime.TryParseExact(search.SrchQuickSearch, "yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AdjustToUniversal, out DateTime newDate))
            {
                dateNewFromat = newDate;
            }
            // Names, section names and status names match by substring, while employee id and
            // section code must equal the whole search text; a request matches if any one of these
            // holds.
            lstRequests = lstRequests.Where(p => p.Employees.ArabicName.Contains(search.SrchQuickSearch)
                                            || p.Employees.Name.Contains(search.SrchQuickSearch)
                                            || p.EmployeeId.ToString() == search.SrchQuickSearch
                                            || p.Employees.SectionCode == search.SrchQuickSearch
                                            || p.Employees.SectionCodeNavigation.Name.Contains(search.SrchQuickSearch)
                                            || p.Employees.SectionCodeNavigation.ArabicName.Contains(search.SrchQuickSearch)
                                            || p.WF_RequestStatus.RequestStatusName.Contains(search.SrchQuickSearch)
                                            || p.WF_RequestStatus.RequestStatusNameEn.Contains(search.SrchQuickSearch)
                                            || p.RequestDate.Date == dateNewFromat || p.RecordAddDate.Date == dateNewFromat).AsNoTracking();
            return lstRequests;
        }

        /// <summary>
        /// Untracked base query for listing, loading status, employee with section, both security
        /// users, and each signature's user with that user's employee.
        /// </summary>
        public IQueryable<Wf_ChangeDayoffRequest> GetAsQueryable()
        {
            return _context.ChangeDayoffRequests
                .AsNoTracking()
                .Include(p => p.WF_RequestStatus)
                .Include(p => p.Employees)
                .ThenInclude(p => p.SectionCodeNavigation)
                .Include(p => p.SecurityUser)
                .Include(p => p.SecurityUser2)
                .Include(p => p.ChangeDayoffRequestSignatureCodeNavigation)
                .ThenInclude(p => p.SecurityUser)
                .ThenInclude(p => p.EmployeeCodeNavigation);
        }

        /// <summary>
        /// Untracked single read with track, status, employee, users and signatures, but not the
        /// signatures' own related rows; returns null when the id is absent.
        /// </summary>
        public Wf_ChangeDayoffRequest GetById(long id)
        {
            return _context.ChangeDayoffRequests
                .AsNoTracking()
                .Include(p => p.WF_Track)
                .Include(p => p.WF_RequestStatus)
                .Include(p => p.Employees)
                .Include(p => p.SecurityUser)
                .Include(p => p.ChangeDayoffRequestSignatureCodeNavigation)
                .Include(p => p.SecurityUser2)
                .FirstOrDefault(p => p.ChangeDayoffRequestId == id);
        }

        /// <summary>
        /// Tracked and without includes, left as a query so callers can add their own filters or
        /// includes.
        /// </summary>
        public IQueryable<Wf_ChangeDayoffRequest> GetByIdAsQueryable(long id)
        {
            return _context.ChangeDayoffRequests.Where(p => p.ChangeDayoffRequestId == id).AsQueryable();
        }

        /// <summary>
        /// Like GetById but also loads each signature's status and user, and the status's own
        /// change-day-off request collection.
        /// </summary>
        public Wf_ChangeDayoffRequest GetDetails(long id)
        {
            return _context.ChangeDayoffRequests
                .AsNoTracking()
                .Include(p => p.WF_Track)
                .Include(p => p.WF_RequestStatus)
                .ThenInclude(p => p.WfChangeDayoffRequests)
                .Include(p => p.Employees)
                .Include(p => p.SecurityUser)
                .Include(p => p.ChangeDayoffRequestSignatureCodeNavigation)
                .ThenInclude(p => p.WF_RequestStatus)
                .Include(p => p.ChangeDayoffRequestSignatureCodeNavigation)
                .ThenInclude(p => p.SecurityUser)
                .Include(p => p.SecurityUser2)
                .AsNoTracking()
                .FirstOrDefault(p => p.ChangeDayoffRequestId == id);
        }

        /// <summary>
        /// Tracked list of all requests for one employee, with no related rows loaded and no status
        /// filter.
        /// </summary>
        public List<Wf_ChangeDayoffRequest> GetEmployeeChangeDayOffRequests(int employeeId)
        {
            return _context.ChangeDayoffRequests.Where(p => p.EmployeeId == employeeId).ToList();
        }

        /// <summary>
        /// Tracked read that loads no related rows, so its signature collection is not filled by
        /// this query.
        /// </summary>
        public Wf_ChangeDayoffRequest GetWithOutSigById(long id)
        {
            return _context.ChangeDayoffRequests.Where(p => p.ChangeDayoffRequestId == id).FirstOrDefault();
        }

        /// <summary>
        /// Signatures are staged for deletion before the request itself; only those present in the
        /// entity's loaded collection are removed by this call.
        /// </summary>
        public void Remove(Wf_ChangeDayoffRequest entity)
        {
            _context.ChangeDayoffRequestSignatures.RemoveRange(entity.ChangeDayoffRequestSignatureCodeNavigation);
            _context.ChangeDayoffRequests.Remove(entity);
        }

        /// <summary>
        /// Replaces the stored signature set: every signature currently stored for the request is
        /// staged for deletion and the entity's collection is staged for insert, both applied
        /// together when the caller saves.
        /// </summary>
        public void SaveRequestSignatures(Wf_ChangeDayoffRequest entity)
        {
            var oldSig = _context.ChangeDayoffRequestSignatures.Where(p => p.ChangeDayoffRequestId == entity.ChangeDayoffRequestId);

            _context.ChangeDayoffRequestSignatures.RemoveRange(oldSig);

            _context.ChangeDayoffRequestSignatures.AddRange(entity.ChangeDayoffRequestSignatureCodeNavigation);
        }

        /// <summary>
        /// Does nothing when the id is not found; otherwise marks only Closed as modified, so other
        /// columns are not written for this change.
        /// </summary>
        public void SetBaseRequestCanceled(long requestCode)
        {
            var baseDoc = _context.ChangeDayoffRequests.FirstOrDefault(p => p.ChangeDayoffRequestId == requestCode);
            if (baseDoc == null)
                return;

            baseDoc.Closed = true;
            _context.ChangeDayoffRequests.Attach(baseDoc);
            _context.Entry(baseDoc).Property(x => x.Closed).IsModified = true;
        }

        /// <summary>
        /// True when some request already names requestCode as its CancelRequestNumber.
        /// </summary>
        public bool TrackCanceledExist(long requestCode)
        {
            return _context.ChangeDayoffRequests.Any(x => x.CancelRequestNumber == requestCode);
        }

        /// <summary>
        /// True only for an accepted request (approval 1) whose RequestDate equals requestDate
        /// exactly, time part included.
        /// </summary>
        public bool CheckEmployeeChangeDayOff(int employeeId, DateTime requestDate)
        {
            return _context.ChangeDayoffRequests.Any(p => p.EmployeeId == employeeId && p.RequestDate == requestDate && p.DepartmentApproval == 1);
        }

        /// <summary>
        /// True when any request on the given track still has pending department approval (value
        /// 0).
        /// </summary>
        public bool CheckHavePendingRequestByTrackId(int trackId)
        {
            return _context.ChangeDayoffRequests.Where(w => w.TrackCode == trackId && w.DepartmentApproval == 0).Any();
        }
    }
}
