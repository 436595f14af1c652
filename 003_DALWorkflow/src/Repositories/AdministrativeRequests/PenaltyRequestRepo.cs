/*
 * Stores, changes and queries penalty requests through an Entity Framework Core WorkflowContext.
 * The add, edit, remove and signature methods only stage changes in the context, and the caller
 * must save them. AddRequestsFiles is the exception and saves at once. Filtered listing first
 * limits rows to employees the searching user may see, then applies either the detailed filters or
 * a free-text quick search. Penalty history is read with Dapper from a branch or payroll database,
 * chosen by a config row. Disposing the repository also disposes the context it was given.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using DALTATO.ExtensionMethods;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class PenaltyRequestRepo : IPenaltyRequestRepo
    {
        /// <summary>
        /// Set to null by Dispose, so any later call on this repository fails with a
        /// NullReferenceException.
        /// </summary>
        private WorkflowContext _context;

        public PenaltyRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A false disposing argument leaves the context alone, and the null check makes a
            // second Dispose do nothing.
            if (!disposing)
                return;
            if (_context == null)
                return;

            _context.Dispose();
            _context = null;
        }

        #region Crud Implementation

        public void Add(PenaltyRequest entity)
        {
            // Only marks the entity as Added; the row is inserted when the caller saves the
            // context.
            _context.PenaltyRequests.Add(entity);
        }

        public int? SetPenaltyRepeat(PenaltyRequest penaltyRequest, DateTime fromDate)
        {
            // Gives the ordinal of this penalty for the employee: it counts department-approved
            // requests (DepartmentApproval 1) with the same employee and penalty code dated from
            // fromDate to this request's PenaltyDate, both ends included, and adds one. For
            // example, two approved matches in the window give 3. An approved request already
            // saved inside the window counts itself. The result is never null.
            var settingsRepeatCount = _context.PenaltyRequests.Where(p => p.DepartmentApproval == 1).Where(p => p.PenaltyDate >= fromDate && p.PenaltyDate <= penaltyRequest.PenaltyDate)
                .Where(p => p.PenaltyCode == penaltyRequest.PenaltyCode)
                .Where(p => p.EmployeeCode == penaltyRequest.EmployeeCode)
                .Count() + 1;

            return settingsRepeatCount;
        }

        public void Edit(PenaltyRequest entity)
        {
            
            // Loads the stored row tracked and throws NullReferenceException when the key is not
            // found. SetValues copies only scalar properties onto it, so only changed columns are
            // marked modified and navigations are ignored.
            var oldEntity = _context.PenaltyRequests.FirstOrDefault(p => p.PenaltyRequestCode == entity.PenaltyRequestCode);
            _context.Entry(oldEntity ?? throw new NullReferenceException()).CurrentValues.SetValues(entity);
        }


        public IQueryable<PenaltyRequest> GetAll()
        {
            // Rows come back untracked, so changing them and saving does nothing unless they are
            // attached again.
            return _context.PenaltyRequests.AsNoTracking().AsQueryable();
        }


        public IQueryable<PenaltyRequest> GetAll(RequestSearchModel search)
        {
            // Writes CreationDate descending into the caller's search object; the query itself is
            // ordered the same way in GetAllQueryable.
            search.SetSortByCustomColumn("CreationDate", SortDirection.DESC);
            return GetAllQueryable(search);
        }

        private IQueryable<PenaltyRequest> GetAllQueryable(RequestSearchModel search)
        {
            // mgr holds the employee code linked to the searching user, and secUserEmployees the
            // employees assigned to that user. Both stay unexecuted queries, so they become
            // subqueries of the final SQL.
            var mgr = _context.SecurityUsers.Where(p => p.SecurityUserCode == search.SrchUserId).AsNoTracking()
                .Select(p => p.EmployeeCode).AsQueryable();
            var secUserEmployees = _context.SecurityUserEmployees.Where(p => p.SecurityUserCode == search.SrchUserId).AsNoTracking()
                .Select(p => p.EmployeeCode).AsQueryable();

            var requestResult = _context.PenaltyRequests.AsNoTracking()
                .Include(p => p.DepartmentApprovalStatusNavigation)
                .Include(p => p.HRApprovalStatusNavigation)
                .Include(p => p.PenaltiesListNavigation)
                .Include(p => p.HRApprovalUserNavigation)
                .Include(p => p.EmployeesCodeNavigation)
                .Include(p => p.WFPenaltyRequestSignature)
                .ThenInclude(p => p.SecurityUserNavigation).ThenInclude(p => p.EmployeeCodeNavigation)
                .AsQueryable();


            // Detailed filters run unless a quick search with non-empty text was asked for. The
            // status clause needs at least one of DeptPending, DeptAccepted or DeptRefused; with
            // all three false no row matches. For example, Pending and Refused give rows with
            // approval 0 or 2. The two signature-date clauses use separate Any calls, so the from
            // and to bounds can be met by different signatures.
            if (!search.IsQuickSearch || string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                requestResult = requestResult
                            .WhereIf(search.FromRequestDate != null, p => p.CreationDate.Date >= search.FromRequestDate)
                            .WhereIf(search.ToRequestDate != null, p => p.CreationDate.Date <= search.ToRequestDate)
                            .WhereIf(search.SrchMainType != null, p => (int)p.MainType == search.SrchMainType)
                            .Where(p => secUserEmployees.Contains(p.EmployeeCode) || mgr.Contains(p.EmployeeCode))
                            .WhereIf(search.SrchEmployeeId != null, p => p.EmployeeCode == search.SrchEmployeeId)
                            .WhereIf(!string.IsNullOrEmpty(search.SrchSection), p => p.EmployeesCodeNavigation.SectionCode == search.SrchSection)
                            .WhereIf(search.SrchDivisionList != null && search.SrchDivisionList.Count > 0, p => search.SrchDivisionList.Contains(p.EmployeesCodeNavigation.DivisionCode))
                            .WhereIf(!string.IsNullOrEmpty(search.SrchDepartment), p => p.EmployeesCodeNavigation.DepartmentCode == search.SrchDepartment)
                            .Where(p =>
                                (search.DeptPending && p.DepartmentApproval == 0) ||
                                (search.DeptAccepted && p.DepartmentApproval == 1) ||
                                (search.DeptRefused && p.DepartmentApproval == 2))
                            .WhereIf(search.SrchSignatureFromDate.HasValue, p => p.WFPenaltyRequestSignature.Any(x => x.SignatureDate >= search.SrchSignatureFromDate))
                            .WhereIf(search.SrchSignatureToDate.HasValue, p => p.WFPenaltyRequestSignature.Any(x => x.SignatureDate <= search.SrchSignatureToDate))
                            .AsQueryable();
            }
            else if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // The quick search is used on its own, in place of every detailed filter above.
                requestResult = ApplayQuickSearch(search, requestResult);
            }

            // Visibility is applied here for both branches, so quick search results are also
            // limited to the user's own and assigned employees, newest first.
            requestResult = requestResult.Where(p => secUserEmployees.Contains(p.EmployeeCode) || mgr.Contains(p.EmployeeCode))
                .OrderByDescending(x => x.CreationDate);
            return requestResult;
        }

        public IQueryable<PenaltyRequest> ApplayQuickSearch(RequestSearchModel search,
            IQueryable<PenaltyRequest> lstRequests)
        {
            DateTime? dateNewFromat = null;
            // Text that parses as yyyy-MM-dd sets a date that matches the day of PenaltyDate or
            // CreationDate; other text leaves it null.
            if (DateTime.TryParseExact(search.SrchQuickSearch, "yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo,
                            System.Globalization.DateTimeStyles.AdjustToUniversal, out var queryBackingDate))
                dateNewFromat = queryBackingDate;

            // Names, comment and status texts match by substring, while employee code, section
            // code and penalty code must equal the text exactly. For example, "15" matches
            // employee 15 and any name containing "15".
            lstRequests = lstRequests.AsNoTracking().Where(p =>
                p.EmployeesCodeNavigation.Name.Contains(search.SrchQuickSearch)
                || p.EmployeeCode.ToString() == search.SrchQuickSearch
                || p.EmployeesCodeNavigation.SectionCode == search.SrchQuickSearch
                || p.EmployeesCodeNavigation.SectionCodeNavigation.Name.Contains(search.SrchQuickSearch)
                || p.EmployeesCodeNavigation.SectionCodeNavigation.ArabicName.Contains(search.SrchQuickSearch)
                || p.DepartmentApprovalStatusNavigation.RequestStatusName.Contains(search.SrchQuickSearch)
                || p.DepartmentApprovalStatusNavigation.RequestStatusNameEn.Contains(search.SrchQuickSearch)
                || p.PenaltiesListNavigation.Name.Contains(search.SrchQuickSearch)
                || p.Comment.Contains(search.SrchQuickSearch)
                || p.PenaltiesListNavigation.Arabic_Name.Contains(search.SrchQuickSearch)
                || p.PenaltiesListNavigation.PenaltyCode.ToString() == search.SrchQuickSearch
                || p.DepartmentApprovalStatusNavigation.RequestStatusName.Contains(search.SrchQuickSearch)
                || p.DepartmentApprovalStatusNavigation.RequestStatusNameEn.Contains(search.SrchQuickSearch)

                || p.PenaltyDate.Date == dateNewFromat
                || p.CreationDate.Date == dateNewFromat
                ).AsQueryable();
            return lstRequests;
        }

        public PenaltyRequest GetById(long id)
        {
            // Returns a detached request with its status, user, track, signature, employee and
            // penalty navigations loaded, or null when the code is not found.
            var data = _context.PenaltyRequests.AsNoTracking()
                .Include(p => p.DepartmentApprovalStatusNavigation)
                .Include(p => p.HRApprovalStatusNavigation)
                .Include(p => p.HRApprovalUserNavigation)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.WFPenaltyRequestSignature)
                .Include(p => p.CreatorUserNavigation)
                .Include(p => p.ModifierUserNavigation)
                .Include(p => p.EmployeesCodeNavigation)
                .Include(p => p.PenaltiesListNavigation)
                .FirstOrDefault(p => p.PenaltyRequestCode == id);

            return data;
        }

        public IQueryable<PenaltyRequest> GetByIdAsQueryable(long id)
        {
            // Tracked and not executed until enumerated, so callers can chain further operators or
            // updates.
            var data = _context.PenaltyRequests
                        .Where(p => p.PenaltyRequestCode == id).AsQueryable();

            return data;
        }

        public PenaltyRequest GetByCancelNumber(int CancelRequestNumber)
        {
            // Matches the int argument against PenaltyRequestCode. SingleOrDefault throws if more
            // than one row matches, and returns null if none do.
            var data = _context.PenaltyRequests.AsNoTracking()
                .SingleOrDefault(p => p.PenaltyRequestCode == CancelRequestNumber);

            return data;
        }

        public PenaltyRequest GetDetails(long id)
        {
            // Loads the same navigations as GetById and returns null for an unknown code.
            var data = _context.PenaltyRequests.AsNoTracking()
                .Include(p => p.DepartmentApprovalStatusNavigation)
                .Include(p => p.HRApprovalStatusNavigation)
                .Include(p => p.HRApprovalUserNavigation)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.WFPenaltyRequestSignature)
                .Include(p => p.CreatorUserNavigation)
                .Include(p => p.ModifierUserNavigation)
                .Include(p => p.EmployeesCodeNavigation)
                .Include(p => p.PenaltiesListNavigation)
                .FirstOrDefault(p => p.PenaltyRequestCode == id);
            return data;
        }

        public List<PenaltyRequest> GetEmployeePenaltyRequests(int employeeId)
        {
            // Runs at once and returns untracked rows without navigations; an unknown employee
            // gives an empty list.
            return _context.PenaltyRequests.AsNoTracking().Where(p => p.EmployeeCode == employeeId).ToList();
        }

        public PenaltyRequest GetWithOutSigById(long id)
        {
            // No Include, so signatures and other navigations stay unloaded.
            var data = _context.PenaltyRequests.AsNoTracking()
                .Where(p => p.PenaltyRequestCode == id)
                .FirstOrDefault();
            return data;
        }

        public void Remove(PenaltyRequest entity)
        {
            // Signatures are removed together with the request, but only those loaded into the
            // entity's collection; a null collection makes RemoveRange throw
            // ArgumentNullException.
            _context.PenaltyRequestSignatures.RemoveRange(entity.WFPenaltyRequestSignature);
            _context.PenaltyRequests.Remove(entity);
        }

        #endregion

        #region Custom Methods

        public void SaveRequestSignatures(PenaltyRequest entity)
        {
            // Replaces the whole signature set: every stored signature of this request is marked
            // deleted, then the entity's collection is added, so a signature kept unchanged is
            // deleted and inserted again.
            var requestSigs = _context.PenaltyRequestSignatures.Where(p => p.PenaltyRequestCode == entity.PenaltyRequestCode);
            _context.PenaltyRequestSignatures.RemoveRange(requestSigs);
            _context.PenaltyRequestSignatures.AddRange(entity.WFPenaltyRequestSignature);
        }

        public void SetBaseRequestCanceled(long PenaltyRequestCode)
        {
            // Tracked lookup; an unknown code returns quietly with nothing staged.
            var trackRequest = _context.PenaltyRequests.FirstOrDefault(p => p.PenaltyRequestCode == PenaltyRequestCode);
            if (trackRequest == null)
            {
                return;
            }
            trackRequest.Closed = true;
            trackRequest.MainType = 1;
            // The entity is already tracked from the query above. Flagging Closed and MainType as
            // modified makes sure both columns are written on save.
            _context.PenaltyRequests.Attach(trackRequest);
            _context.Entry(trackRequest).Property(x => x.Closed).IsModified = true;
            _context.Entry(trackRequest).Property(x => x.MainType).IsModified = true;
        }

        public bool TrackCanceledExist(long requestCode)
        {
            // True when some request names requestCode as its CancelRequestNumber.
            var res = _context.PenaltyRequests.Any(x => x.CancelRequestNumber == requestCode);
            return res;
        }

        public bool CheckHavePendingRequestByTrackId(int trackId)
        {
            // Pending means department approval is still 0 for a request on this track.
            return _context.PenaltyRequests.Where(w => w.TrackCode == trackId && w.DepartmentApproval == 0).Any();
        }

        public void AddRequestsFiles(List<RequestsFile> requestsFiles)
        {
            _context.RequestsFiles.AddRange(requestsFiles);
            // SaveChanges also writes every other change already staged in this context, not only
            // these files.
            _context.SaveChanges();
        }

        public List<EmployeePenaltyHistoryModel> GetEmployeePenaltyHistory(int employeeCode, byte? period,
            Int16? year)
        {
            // Builds SQL over Penalties joined to PenaltiesList. The employee filter is always
            // added, while year and period are added only when given, with the values written into
            // the SQL text.
            var query = new StringBuilder();

            query.AppendLine(
                " SELECT penalty.EmployeeCode ,penalty.PenaltyCode,penaltiesList.Name,penaltiesList.Arabic_Name,");
            query.AppendLine(" penalty.Date , penalty.PYear, penalty.Period , penalty.Amount");
            query.AppendLine("  FROM dbo.[Penalties] penalty");
            query.AppendLine(
                " inner join PenaltiesList penaltiesList on penaltiesList.PenaltyCode = penalty.PenaltyCode");
            query.AppendLine($" where EmployeeCode = {employeeCode}");
            if (year != null)
            {
                query.AppendLine($" and PYear = {year}");
            }

            if (period != null)
            {
                query.AppendLine($" and period = {period}");
            }

            // Runs through Dapper on its own connection, not through the EF context; columns map
            // by name onto EmployeePenaltyHistoryModel.
            var result = DALTATO.Dapper.DapperDataLayer
                .Query<EmployeePenaltyHistoryModel>(GetConnectionString(), query.ToString(), null).ToList();
            return result;
        }
        private string GetConnectionString()
        {
            // The config value goes through Convert.ToBoolean, so text such as "True" or "false"
            // works and a null result gives false. A value it cannot read throws instead of
            // falling back to the branch database.
            var readFromPayroll = Convert.ToBoolean(_context.GetSqlQueryScalar($"SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='{"ReadTimeAttandancePayRoll"}'"));
            var conectionString = ConnectionManager.BranchConnectionString;
            // True selects the payroll database; otherwise the branch connection string is kept.
            if (readFromPayroll)
            {
                conectionString = ConnectionManager.PayrollConnectionString;
            }
            return conectionString;
        }
        #endregion
    }
}
