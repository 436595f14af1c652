/*
 * Repository over the workflow EF Core context for casual recruit requests and their sections and
 * signatures. Read methods mostly run no-tracking queries with eager includes. The listing path
 * goes from GetAll, which fixes the sort, to GetAllQueryable, which applies either the advanced
 * filters or ApplayQuickSearch and then limits results to requests the searching user may see.
 * Write methods only stage changes on the shared context and never call SaveChanges, so the caller
 * must save afterwards. Dispose also disposes the context passed to the constructor.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using DALTATO.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class CasualRequestRepo : ICasualRequestRepo
    {
        /// <summary>
        /// Shared by every method. It is set to null after Dispose, so any call after disposal
        /// throws NullReferenceException.
        /// </summary>
        protected WorkflowContext _context;

        public CasualRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is false, nothing happens. The null check makes a second Dispose call do
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            if (_context == null)
            {
                return;
            }
            _context.Dispose();
            _context = null;
        }
        public void Add(WF_CasualRequest entity)
        {
            _context.CasualRequests.Add(entity);
        }
        public IQueryable<WF_CasualRequest> GetAll(RequestSearchModel search)
        {
            // Overwrites any sort the caller put on the search model with CreationDate descending,
            // which matches the OrderByDescending applied in GetAllQueryable.
            search.SetSortByCustomColumn("CreationDate", DALTATO.ExtensionMethods.Paging.SortDirection.DESC);
            return GetAllQueryable(search);
        }


        private IQueryable<WF_CasualRequest> GetAllQueryable(RequestSearchModel search)
        {
            // ToList runs this query at once, so the user's employee codes become a local list
            // that EF translates into an IN clause below. For example, user 5 linked to employees
            // 100 and 101 gives [100, 101].
            var employeeCodeLst = _context.SecurityUserEmployees.AsNoTracking().Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => p.EmployeeCode).ToList();

            // Not executed here; it stays composable and becomes a subquery inside the visibility
            // filter applied after the search branches.
            IQueryable<int> securityUserLst = _context.SecurityUsers.AsNoTracking().Where(p => employeeCodeLst.Contains(p.EmployeeCode.Value)).Select(p => p.SecurityUserCode).AsQueryable<int>();

            // AsSplitQuery loads the includes with separate SQL statements. This avoids one large
            // join that would multiply rows across the signature collection.
            var lstRequests = _context.CasualRequests
                             .AsNoTracking()
                             .Include(p => p.HRApprovalStatus)
                             .Include(p => p.CreatorUser)
                             .Include(p => p.WF_CasualRequestSignature).ThenInclude(p => p.SecurityUser).ThenInclude(p => p.EmployeeCodeNavigation)
                             .Include(p => p.DepartmentApprovalStatus)
                             .Include(p => p.WF_CasualRequest1)
                             .Include(p => p.WF_CasualRequest2)
                             .Include(p => p.Currencies)
                             .Include(p => p.HRApprovalUser)
                             .AsSplitQuery()
                             .AsQueryable();

            // The two branches are complementary. Advanced filters run when quick search is off or
            // its text is empty, and quick search runs only when it is on and has text.
            if (!search.IsQuickSearch || string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // Each null bound is skipped. Dates compare by date part, so a ToRequestDate of a
                // given day keeps requests created at any time that day. The department flags are
                // OR'ed (0 pending, 1 accepted, 2 refused), so if all three flags are false no
                // request passes.
                lstRequests = lstRequests.AsNoTracking()
                          .Where(p => (!search.FromRequestDate.HasValue || p.CreationDate.Date >= search.FromRequestDate))
                          .Where(p => (!search.ToRequestDate.HasValue || p.CreationDate.Date <= search.ToRequestDate))
                          .Where(p => (!search.SrchMainType.HasValue || (int)p.MainType == search.SrchMainType))
                          .WhereIf(search.SrchSignatureFromDate.HasValue, p => p.WF_CasualRequestSignature.Any(x => x.SignatureDate >= search.SrchSignatureFromDate))
                          .WhereIf(search.SrchSignatureToDate.HasValue, p => p.WF_CasualRequestSignature.Any(x => x.SignatureDate <= search.SrchSignatureToDate))
                          .Where(p => (search.DeptPending && p.DepartmentApproval == 0) || (search.DeptAccepted && p.DepartmentApproval == 1)
                          || (search.DeptRefused && p.DepartmentApproval == 2));
            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                lstRequests = ApplayQuickSearch(search, lstRequests);
            }

            // Applied after either branch: a request is visible only when its creator is the
            // searching user or a security user sharing one of that user's employee codes.
            lstRequests = lstRequests.Where(p => p.CreatedBy == search.SrchUserId || securityUserLst.Contains(p.CreatedBy)).OrderByDescending(x => x.CreationDate);

            return lstRequests;
        }

        public IQueryable<WF_CasualRequest> ApplayQuickSearch(RequestSearchModel search, IQueryable<WF_CasualRequest> lstRequests)
        {
            // Stays null unless the quick search text parses exactly as yyyy-MM-dd.
            DateTime? dateNewFromat = null;
            if (DateTime.TryParseExact(search.SrchQuickSearch, "yyyy-MM-dd",
                System.Globalization.DateTimeFormatInfo.InvariantInfo,
                System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime test))
            {
                dateNewFromat = test;
            }

            // Every match is exact equality, not substring. The attendee count is compared as
            // text, so "12" matches AttendeesCount 12, and any of the three dates matches the
            // parsed day.
            lstRequests = lstRequests.AsNoTracking().Where(p => p.DepartmentApprovalStatus.RequestStatusName == search.SrchQuickSearch ||
                                                      p.DepartmentApprovalStatus.RequestStatusNameEn == search.SrchQuickSearch
                                                      || p.Comment == search.SrchQuickSearch || p.HRApprovalUser.Name == search.SrchQuickSearch
                                                      || p.HRApprovalUser.Arabic_Name == search.SrchQuickSearch
                                                      || p.EventLocation == search.SrchQuickSearch || p.AttendeesCount.ToString() == search.SrchQuickSearch
                                                      || p.CreationDate.Date == dateNewFromat || p.EventDateFrom.Date == dateNewFromat || p.EventDateTo.Value.Date == dateNewFromat);

            return lstRequests;

        }

        /// <summary>
        /// Single throws when no request, or more than one, has this code.
        /// </summary>
        public WF_CasualRequest GetById(int id)
        {
            var model = _context.CasualRequests.AsNoTracking()
                .Include(p => p.WF_CasualRequestSection)
                .Include(p => p.WF_CasualRequestSignature).ThenInclude(p => p.SecurityUser).ThenInclude(p => p.EmployeeCodeNavigation)
                .Include(p => p.WF_Track)
                .Include(p => p.CreatorUser)
                .Include(p => p.WF_CasualRequest2).ThenInclude(p => p.WF_CasualRequestSection)
                .Single(p => p.CasualRequestCode == id);

            return model;
        }
        /// <summary>
        /// Loads the same graph as GetById plus both approval statuses and the HR approval user. It
        /// throws the same way on a missing code.
        /// </summary>
        public WF_CasualRequest GetDetails(int casualRequestCode)
        {
            return _context.CasualRequests.AsNoTracking().Include(p => p.DepartmentApprovalStatus).Include(p => p.HRApprovalStatus).Include(p => p.HRApprovalUser).Include(p => p.CreatorUser).Include(p => p.WF_CasualRequestSignature)
                  .ThenInclude(p => p.SecurityUser).ThenInclude(p => p.EmployeeCodeNavigation).Include(p => p.WF_Track).Include(p => p.WF_CasualRequestSection).Include(p => p.WF_CasualRequest2).ThenInclude(p => p.WF_CasualRequestSection).Single(p => p.CasualRequestCode == casualRequestCode);
        }

        /// <summary>
        /// Tracked and without includes. Returns null when the code does not exist.
        /// </summary>
        public WF_CasualRequest GetWithOutSigById(int casualRequestCode)
        {
            return _context.CasualRequests.FirstOrDefault(p => p.CasualRequestCode == casualRequestCode);
        }
        /// <summary>
        /// The request must exist, or setting Closed throws. Flagging only Closed as modified makes
        /// the later save update just that column.
        /// </summary>
        public void SetBaseRequestCanceled(int casualRequestCode)
        {
            var model = _context.CasualRequests.FirstOrDefault(p => p.CasualRequestCode == casualRequestCode);
            model.Closed = true;
            _context.CasualRequests.Attach(model);
            _context.Entry(model).Property(x => x.Closed).IsModified = true;
        }
        public void Edit(WF_CasualRequest entity)
        {
            // Loaded with tracking so SetValues can copy the incoming scalar values onto it. The
            // request must exist, or Entry(model) fails on null.
            var model = _context.CasualRequests.Include(p => p.WF_CasualRequestSection).FirstOrDefault(p => p.CasualRequestCode == entity.CasualRequestCode);

            _context.Entry(model).CurrentValues.SetValues(entity);
            // Sections are replaced wholesale. All existing rows are deleted, and each incoming
            // section is added with its foreign key pointed at this request.
            _context.WF_CasualRequestSection.RemoveRange(model.WF_CasualRequestSection);
            foreach (var newItem in entity.WF_CasualRequestSection)
            {
                newItem.CasualRequestCode = entity.CasualRequestCode;
                _context.WF_CasualRequestSection.Add(newItem);
            }
            // Makes the tracker's entity states reflect the edits before the caller saves.
            _context.ChangeTracker.DetectChanges();
        }
        /// <summary>
        /// Deletes only the signature and section objects present in the entity's collections, so
        /// those collections must be loaded to remove every child row.
        /// </summary>
        public void Remove(WF_CasualRequest entity)
        {
            _context.CasualRequestSignatures.RemoveRange(entity.WF_CasualRequestSignature);
            _context.WF_CasualRequestSection.RemoveRange(entity.WF_CasualRequestSection);
            _context.CasualRequests.Remove(entity);
        }
       
        /// <summary>
        /// True when some request names requestCode as its CancelRequestNumber, meaning a cancel
        /// request for it already exists.
        /// </summary>
        public bool TrackCanceledExist(int requestCode)
        {
            return _context.CasualRequests.AsNoTracking().Any(x => x.CancelRequestNumber == requestCode);
        }
        /// <summary>
        /// Deletes every stored signature for the request and adds the entity's current set in
        /// their place.
        /// </summary>
        public void SaveRequestSignatures(WF_CasualRequest entity)
        {
            var oldSignatures = _context.CasualRequestSignatures.Where(p => p.CasualRequestCode == entity.CasualRequestCode);
            _context.CasualRequestSignatures.RemoveRange(oldSignatures);
            _context.CasualRequestSignatures.AddRange(entity.WF_CasualRequestSignature);
        }

        /// <summary>
        /// Returns an empty list when the request has no signatures.
        /// </summary>
        public List<WF_CasualRequestSignature> GetCasualRequestSignature(int id)
        {
            return _context.CasualRequestSignatures
.AsNoTracking()
      .Where(p => p.CasualRequestCode == id).Include(p => p.WF_CasualRequest)
            .Include(p => p.WF_RequestStatus)
            .Include(p => p.SecurityUser)
                .ThenInclude(p => p.EmployeeCodeNavigation)
            .ToList();
        }
        /// <summary>
        /// Pending means DepartmentApproval 0, the same value the department-pending filter uses.
        /// </summary>
        public bool CheckHavePendingRequestByTrackId(int trackId)
        {
            return _context.CasualRequests.AsNoTracking().Where(w => w.TrackCode == trackId && w.DepartmentApproval == 0).Any();
        }
    }
}
