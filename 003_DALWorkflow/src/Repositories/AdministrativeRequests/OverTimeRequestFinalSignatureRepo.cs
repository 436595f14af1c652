/*
 * Stores and advances the final-approval signatures of overtime requests. It answers a signer's
 * inbox queries and counts, and it records a signer's decision. SaveOverTimeFinalSignatures is the
 * central write path. It copies the decision onto the tracked signature row. On approval it either
 * hands the turn to the next step (ordered tracks), settles the request under the unordered rules,
 * or closes the request as approved when only the current row is left; on refusal it closes the
 * request as refused. Every method shares one WorkflowContext, and no method here calls
 * SaveChanges, so the caller must persist what these methods mark as Modified.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using DALTATO.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Repository over the overtime final-signature rows and their parent requests; it takes
    /// ownership of the context it is given and disposes it.
    /// </summary>
    public class OverTimeRequestFinalSignatureRepo : IOverTimeRequestFinalSignatureRepo
    {
        /// <summary>
        /// Shared by every query and write below; Dispose sets it to null, so the repository cannot
        /// be used after disposal.
        /// </summary>
        protected WorkflowContext _context;

        public OverTimeRequestFinalSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }


        /// <summary>
        /// Standard dispose pattern: release managed resources through the virtual overload, then
        /// skip finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only a managed disposal releases the context. The null check and the reset below
            // make a second Dispose call do nothing.
            if (!disposing) return;
            if (_context == null) return;
            _context.Dispose();
            _context = null;
        }

        /// <summary>
        /// Filters by the signature's own id, not by the request id, despite the list-shaped
        /// result.
        /// </summary>
        public List<OverTimeRequestFinalSignature> GetAll(long id)
        {
            return _context.OverTimeRequestFinalSignatures.Where(p => p.OverTimeRequestFinalSignatureId == id).ToList();
        }

        /// <summary>
        /// Public entry point; the returned query is not executed until the caller enumerates it.
        /// </summary>
        public IQueryable<OverTimeRequestFinalSignature> GetOverTimeRequestFinalSignaturesByUser(RequestSearchModel searchModel)
        {
            return GetOverTimeRequestFinalSignaturesByUserQueryable(searchModel);
        }

        /// <summary>
        /// Builds the signer's list query in layers. First come the filters that always apply: Turn
        /// 0 or 1, the searching user, and a request date strictly before today. An optional master
        /// request filter follows, then either the advanced filters or the quick search. Rows come
        /// back newest signature id first. CalculateEmployeesOvertimeFinal reuses this query, so
        /// any change here also changes that calculation.
        /// </summary>
        public IQueryable<OverTimeRequestFinalSignature> GetOverTimeRequestFinalSignaturesByUserQueryable(RequestSearchModel searchModel)
        {
            // The includes load the request with its employee, status and creator for display, and
            // AsNoTracking keeps these rows out of the change tracker. Only dates compare against
            // today: a request dated today is excluded and one dated yesterday is kept. A
            // SrchMasterRequestCode of 0 or less applies no request filter.
            IQueryable<OverTimeRequestFinalSignature> queryableOverTimeRequestFinals = _context.OverTimeRequestFinalSignatures.Include(m => m.OverTimeRequestCodeNavigation).ThenInclude(m => m.EmployeeCodeNavigation)
                                                                                                       .Include(m => m.OverTimeRequestCodeNavigation).ThenInclude(m => m.WfRequestStatus)
                                                                                                       .Include(m => m.OverTimeRequestCodeNavigation).ThenInclude(m => m.CreatedByNavigation)
                                                                                                       .AsNoTracking()
                                                                                                       .Where(p => p.Turn == 0 || p.Turn == 1)
                                                                                                       .Where(p => p.UserId == searchModel.SrchUserId && p.OverTimeRequestCodeNavigation.RequestDate.Date < DateTime.Now.Date)
                                                                                                       .WhereIf((searchModel.SrchMasterRequestCode > 0), p => p.OverTimeRequestId == searchModel.SrchMasterRequestCode);

            // In advanced mode each nullable criterion is skipped when it has no value, and empty
            // strings skip the section and division filters. The three status flags are OR-ed over
            // Approved: with DeptPending and DeptRefused set, rows with Approved 0 or 2 pass. With
            // all three flags false, no row passes.
            if (!searchModel.IsQuickSearch)
            {
                queryableOverTimeRequestFinals = queryableOverTimeRequestFinals.Where(p => !searchModel.SrchMainType.HasValue || (int)p.OverTimeRequestCodeNavigation.MainType == searchModel.SrchMainType)
                                                          .Where(p => !searchModel.FromCreationDate.HasValue || p.OverTimeRequestCodeNavigation.RecordAddDate.Date >= searchModel.FromCreationDate)
                                                          .Where(p => !searchModel.ToCreationDate.HasValue || p.OverTimeRequestCodeNavigation.RecordAddDate.Date <= searchModel.ToCreationDate)
                                                          .Where(p => !searchModel.FromRequestDate.HasValue || p.OverTimeRequestCodeNavigation.RequestDate.Date >= searchModel.FromRequestDate)
                                                          .Where(p => !searchModel.ToRequestDate.HasValue || p.OverTimeRequestCodeNavigation.RequestDate.Date <= searchModel.ToRequestDate)
                                                          .WhereIf(searchModel.SrchEmployeeId.HasValue, p => p.OverTimeRequestCodeNavigation.EmployeeId == searchModel.SrchEmployeeId)
                                                          .WhereIf(!string.IsNullOrEmpty(searchModel.SrchSection), p => p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.SectionCode == searchModel.SrchSection)
                                                          .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDivision), p => p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.DivisionCode == searchModel.SrchDivision)
                                                          .WhereIf(!string.IsNullOrEmpty(searchModel.SrchDepartment), p => p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.DivisionCode == searchModel.SrchDepartment)
                                                          .WhereIf(searchModel.SrcOvertimeEffectCode.HasValue, p => p.OverTimeRequestCodeNavigation.OvertimeEffectCode == searchModel.SrcOvertimeEffectCode)
                                                          .Where(p => (searchModel.DeptPending && p.Approved == 0) || (searchModel.DeptAccepted && p.Approved == 1) || (searchModel.DeptRefused && p.Approved == 2))
                                                          .WhereIf(searchModel.SrchSignatureFromDate.HasValue, p => p.SignatureDate >= searchModel.SrchSignatureFromDate)
                                                          .WhereIf(searchModel.SrchSignatureToDate.HasValue, p => p.SignatureDate <= searchModel.SrchSignatureToDate)
                                                          .WhereIf(searchModel.SrchOvertimeEffectCode.HasValue, p => p.OverTimeRequestCodeNavigation.OvertimeEffectCode == searchModel.SrchOvertimeEffectCode);
            }
            else if (searchModel.IsQuickSearch && !string.IsNullOrEmpty(searchModel.SrchQuickSearch))
            {
                // A quick search with empty text adds nothing, leaving only the base filters.
                queryableOverTimeRequestFinals = AppalyQuickSearch(searchModel, queryableOverTimeRequestFinals);
            }

            // Newest signature first, by id.
            return queryableOverTimeRequestFinals.OrderByDescending(p => p.OverTimeRequestFinalSignatureId);
        }

        /// <summary>
        /// Matches one free-text value against many columns at once. Names, comment, status names
        /// and general-type names use substring matching, so "Ali" matches any name containing it.
        /// Employee id and ActualMinutes are compared as whole strings, so "12" matches id 12 but
        /// not 120. The request and record-add dates match only when the text parses as a date.
        /// </summary>
        private IQueryable<OverTimeRequestFinalSignature> AppalyQuickSearch(RequestSearchModel searchModel, IQueryable<OverTimeRequestFinalSignature> queryableOverTimeRequestFinals)
        {
            DateTime? dateNewFromat = null;
            // Only text in the exact yyyy-MM-dd form with invariant culture parses; any other text
            // leaves the date null.
            if (DateTime.TryParseExact(searchModel.SrchQuickSearch, "yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.AdjustToUniversal, out DateTime dateFormat))
            {
                dateNewFromat = dateFormat;
            }

            // Kept as an untracked IQueryable so the general-type lookups below compose into the
            // same database query instead of loading the table.
            IQueryable<GeneralTypes> secGeneralTypes = _context.GeneralTypes.AsNoTracking().AsQueryable();

            queryableOverTimeRequestFinals = queryableOverTimeRequestFinals
                .Where(p =>
                (p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.ArabicName.Contains(searchModel.SrchQuickSearch) ||
                p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.Name.Contains(searchModel.SrchQuickSearch) ||
                p.OverTimeRequestCodeNavigation.EmployeeId.ToString() == searchModel.SrchQuickSearch ||
                p.ActualMinutes.ToString() == searchModel.SrchQuickSearch ||
                p.SignatureComment.Contains(searchModel.SrchQuickSearch) ||
                p.WfRequestStatus.RequestStatusName.Contains(searchModel.SrchQuickSearch) ||
                p.WfRequestStatus.RequestStatusNameEn.Contains(searchModel.SrchQuickSearch) ||
               (from x in secGeneralTypes
                where (int?)x.GeneralTypeCode == p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.GeneralTypeCode
                select x.Arabic_Name).Contains(searchModel.SrchQuickSearch) ||
                (from x in secGeneralTypes
                 where (int?)x.GeneralTypeCode == p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.GeneralTypeCode
                 select x.Name).Contains(searchModel.SrchQuickSearch) ||
                (p.OverTimeRequestCodeNavigation.RequestDate == dateNewFromat ||
                 p.OverTimeRequestCodeNavigation.RecordAddDate == dateNewFromat)));

            // Marks the composed query untracked again before handing it back to the caller.
            return queryableOverTimeRequestFinals.AsNoTracking().AsQueryable();
        }

        /// <summary>
        /// Tracked lookup by signature id; null when no row has that id.
        /// </summary>
        public OverTimeRequestFinalSignature GetFinalSignatureById(long overTimeRequestFinalSignatureCode)
        {
            return _context.OverTimeRequestFinalSignatures.FirstOrDefault(p => p.OverTimeRequestFinalSignatureId == overTimeRequestFinalSignatureCode);
        }

        /// <summary>
        /// Id of the request's step-1 signature; 0 when the request has no such row.
        /// </summary>
        public long GetSignatureIdForNotificationFirstSign(long RequestId)
        {
            return _context.OverTimeRequestFinalSignatures.Where(p => p.OverTimeRequestId == RequestId && p.StepNumber == 1).Select(p => p.OverTimeRequestFinalSignatureId).FirstOrDefault();
        }

        /// <summary>
        /// Copies the signer's decision, comment, timestamps and actual minutes from the incoming
        /// entity onto the tracked row. Setting the state to Modified marks every column of the row
        /// for update, not only the copied ones.
        /// </summary>
        void SetSignatureValues(OverTimeRequestFinalSignature entity, OverTimeRequestFinalSignature overTimeRequestsFinalSignature)
        {
            overTimeRequestsFinalSignature.Turn = entity.Turn;
            overTimeRequestsFinalSignature.Approved = entity.Approved;
            overTimeRequestsFinalSignature.SignatureComment = entity.SignatureComment;
            overTimeRequestsFinalSignature.SignatureDate = entity.SignatureDate;
            overTimeRequestsFinalSignature.SignatureDateHijri = entity.SignatureDateHijri;
            overTimeRequestsFinalSignature.SignatureTime = entity.SignatureTime;
            overTimeRequestsFinalSignature.ActualMinutes = entity.ActualMinutes;
            overTimeRequestsFinalSignature.ActualMinutesEvening = entity.ActualMinutesEvening;
            overTimeRequestsFinalSignature.ActualMinutesMorning = entity.ActualMinutesMorning;
            _context.Entry(overTimeRequestsFinalSignature).State = EntityState.Modified;
        }

        /// <summary>
        /// Single throws when the request id does not exist. Cost center, effect code and balance
        /// days are always copied. Times, type, minute and hour counts and cost are copied only
        /// when the flag is true. DetectChanges makes the tracker see the edits immediately.
        /// </summary>
        public void UpdateCostCenterInRequest(OverTimeRequest model, bool overtimeFinalFromTimeAttandance)
        {
            OverTimeRequest overtimeReq = _context.OverTimeRequests.Single(p => p.OverTimeRequestId == model.OverTimeRequestId);
            overtimeReq.CostCenter = model.CostCenter;
            overtimeReq.OvertimeEffectCode = model.OvertimeEffectCode;
            overtimeReq.BalanceDaysCount = model.BalanceDaysCount;
            if (overtimeFinalFromTimeAttandance)
            {
                overtimeReq.OvertimeTypeCode = model.OvertimeTypeCode;
                overtimeReq.TimeFrom = model.TimeFrom;
                overtimeReq.TimeTo = model.TimeTo;
                overtimeReq.UpdatedFromFinal = model.UpdatedFromFinal;
                overtimeReq.MinutesCount = model.MinutesCount;
                overtimeReq.MinutesCountAfterFactor = model.MinutesCountAfterFactor;
                overtimeReq.HoursCount = model.HoursCount;
                overtimeReq.HoursCountAfterFactor = model.HoursCountAfterFactor;
                overtimeReq.Cost = model.Cost;
            }
            _context.Entry(overtimeReq).State = EntityState.Modified;
            _context.ChangeTracker.DetectChanges();
        }

        /// <summary>
        /// Refusal path: closes the request with FinalApproval 2 and takes the approval dates from
        /// the signature that refused it.
        /// </summary>
        void HandleLastStepOverTimeRequestEffect(OverTimeRequestFinalSignature entity)
        {
            OverTimeRequest overTimeRequest = _context.OverTimeRequests.Single(p => p.OverTimeRequestId == entity.OverTimeRequestId);
            overTimeRequest.FinalApproval = 2;
            overTimeRequest.FinalApprovalDate = entity.SignatureDate;
            overTimeRequest.FinalApprovalDateHijri = entity.SignatureDateHijri;
            _context.Entry(overTimeRequest).State = EntityState.Modified;
        }

        /// <summary>
        /// Used on unordered tracks when more than one signature of the request is still open. When
        /// the WFAllUserMustApprove setting is present and false, this one approval settles the
        /// request at once: it sets FinalApproval 1 and the final minutes and cost. The second
        /// block then handles the same user's other rows on the request.
        /// </summary>
        void HandleNextApprovedUnOrderedStep(OverTimeRequestFinalSignature entity, List<long> overTimeRequestFinalSignatureCodes, bool allowDoMultiSignatureForSameRequest, OverTimeRequestFinalSignature overTimeRequestsFinalSignature)
        {
            // The setting is read as text on each call. An empty value skips the settlement, so
            // the request waits for the remaining signers.
            string configValue = _context.GetSqlQueryScalar("SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='WFAllUserMustApprove'").ToString();
            if (!String.IsNullOrEmpty(configValue) && !Convert.ToBoolean(configValue))
            {
                OverTimeRequest overTimeRequest_2 = _context.OverTimeRequests.Single(p => p.OverTimeRequestId == entity.OverTimeRequestId);
                overTimeRequest_2.FinalApproval = 1;
                overTimeRequest_2.FinalApprovalDate = entity.SignatureDate;
                overTimeRequest_2.FinalApprovalDateHijri = entity.SignatureDateHijri;

                double? calcviatedHourPrice = 0;
                var modifiedCost = 0.0;
                // For type 11 the final minutes are the sum of the evening and morning actual
                // minutes. Each part is weighted by the Factor of overtime type 8 or 9, read from
                // the OvertimeTypes table.
                if (overTimeRequest_2.OvertimeTypeCode == 11) //الاضافي في الاجازة الإسبوعية
                {
                    OvertimeType evaningFactorForExOnLeaves = _context.OvertimeTypes.Where(p => p.OvertimeTypeCode == 8).FirstOrDefault();
                    double? eveningFactorForExOnLeaves = evaningFactorForExOnLeaves.Factor;
                    OvertimeType morningTypeForExOnLeaves = _context.OvertimeTypes.Where(p => p.OvertimeTypeCode == 9).FirstOrDefault();
                    double? morningFactorForExOnLeaves = morningTypeForExOnLeaves.Factor;
                    overTimeRequest_2.FinalMinutes = entity.ActualMinutesEvening + entity.ActualMinutesMorning;
                    modifiedCost = (entity.ActualMinutesMorning.GetValueOrDefault() * eveningFactorForExOnLeaves.GetValueOrDefault()) +
                                   (entity.ActualMinutesEvening.GetValueOrDefault() * morningFactorForExOnLeaves.GetValueOrDefault());
                }
                else
                { 
                    // Ratio of factored to raw minutes on the request. For example, 180 factored
                    // over 120 raw gives 1.5, so 100 actual minutes give a modified cost of 150.
                    calcviatedHourPrice = overTimeRequest_2.MinutesCountAfterFactor / overTimeRequest_2.MinutesCount;

                    overTimeRequest_2.FinalMinutes = entity.ActualMinutes;
                    modifiedCost = entity.ActualMinutes.GetValueOrDefault() * calcviatedHourPrice.GetValueOrDefault();
                }
                // The factored minutes are rounded to three decimals in this path.
                overTimeRequest_2.FinalMinutesAfterFactor = Math.Round(modifiedCost, 3);

                // Cost divided by factored hours gives a price per factored hour. With Cost 300
                // and 3 factored hours the price is 100. Then 150 factored minutes / 60 = 2.5
                // hours, so FinalCost is 250.
                Double? minutesPrice = overTimeRequest_2.Cost / overTimeRequest_2.HoursCountAfterFactor;
                Double? hoursPrice = (overTimeRequest_2.FinalMinutesAfterFactor.GetValueOrDefault() / 60) * minutesPrice.GetValueOrDefault();
                overTimeRequest_2.FinalCost = hoursPrice;
                _context.Entry(overTimeRequest_2).State = EntityState.Modified;
            }


            // When one user may not sign several rows of the same request, this user's other rows
            // on the request take the same decision and Turn 1, so they leave the inbox together.
            if (!allowDoMultiSignatureForSameRequest)
            {
                foreach (OverTimeRequestFinalSignature overTimeRequestsFinalSignature_2 in _context.OverTimeRequestFinalSignatures.Where(p => p.OverTimeRequestFinalSignatureId != entity.OverTimeRequestFinalSignatureId &&
                                                                                                        p.OverTimeRequestId == entity.OverTimeRequestId && p.UserId == entity.UserId).ToList())
                {
                    overTimeRequestsFinalSignature_2.SignatureComment = overTimeRequestsFinalSignature.SignatureComment;
                    overTimeRequestsFinalSignature_2.Approved = overTimeRequestsFinalSignature.Approved;
                    overTimeRequestsFinalSignature_2.SignatureDate = overTimeRequestsFinalSignature.SignatureDate;
                    overTimeRequestsFinalSignature_2.SignatureTime = overTimeRequestsFinalSignature.SignatureTime;
                    overTimeRequestsFinalSignature_2.SignatureDateHijri = overTimeRequestsFinalSignature.SignatureDateHijri;
                    // Turn 1 marks the row as signed, which is what the open-row count below
                    // excludes.
                    overTimeRequestsFinalSignature_2.Turn = 1;
                    overTimeRequestsFinalSignature_2.ActualMinutes = overTimeRequestsFinalSignature.ActualMinutes;
                    overTimeRequestsFinalSignature_2.ActualMinutesEvening = overTimeRequestsFinalSignature.ActualMinutesEvening;
                    overTimeRequestsFinalSignature_2.ActualMinutesMorning = overTimeRequestsFinalSignature.ActualMinutesMorning;
                    overTimeRequestsFinalSignature_2.ActualMinutes = overTimeRequestsFinalSignature.ActualMinutes;
                    overTimeRequestsFinalSignature_2.ActualMinutesEvening = overTimeRequestsFinalSignature.ActualMinutesEvening;
                    overTimeRequestsFinalSignature_2.ActualMinutesMorning = overTimeRequestsFinalSignature.ActualMinutesMorning;
                    _context.Entry(overTimeRequestsFinalSignature_2).State = EntityState.Modified;
                }
                _context.ChangeTracker.DetectChanges();
                // When no row of the request has a Turn other than 1, the request's FinalApproval
                // is set to 1.
                if (_context.OverTimeRequestFinalSignatures.Count(b => b.OverTimeRequestId == entity.OverTimeRequestId && b.Turn != 1) == 0)
                {
                    OverTimeRequest overTimeRequest_3 = _context.OverTimeRequests.Single(p => p.OverTimeRequestId == entity.OverTimeRequestId);
                    overTimeRequest_3.FinalApproval = 1;
                }
            }
        }

        /// <summary>
        /// Used when at most one open row is left, which is the row being signed, so this approval
        /// closes the request. It sets FinalApproval 1 and computes the final minutes and cost the
        /// same way as the unordered path. Here each NaN result is replaced by 0, and FinalCost is
        /// rounded to three decimals.
        /// </summary>
        void HandleNextApproved(OverTimeRequestFinalSignature entity)
        {
            OverTimeRequest overTimeRequest = _context.OverTimeRequests.Single(p => p.OverTimeRequestId == entity.OverTimeRequestId);
            overTimeRequest.FinalApproval = 1;
            overTimeRequest.FinalApprovalDate = entity.SignatureDate;
            overTimeRequest.FinalApprovalDateHijri = entity.SignatureDateHijri;

            Double? calcviatedHourPrice = 0;
            var modifiedCost = 0.0;
            // Same split as the unordered path: the evening and morning minutes are summed, each
            // weighted by the Factor of overtime type 8 or 9.
            if (overTimeRequest.OvertimeTypeCode == 11) //الاضافي في الاجازة الإسبوعية
            {
                OvertimeType evaningFactorForExOnLeaves = _context.OvertimeTypes.Where(p => p.OvertimeTypeCode == 8).FirstOrDefault();
                double? eveningFactorForExOnLeaves = evaningFactorForExOnLeaves.Factor;
                OvertimeType morningTypeForExOnLeaves = _context.OvertimeTypes.Where(p => p.OvertimeTypeCode == 9).FirstOrDefault();
                double? morningFactorForExOnLeaves = morningTypeForExOnLeaves.Factor;
                overTimeRequest.FinalMinutes = entity.ActualMinutesEvening + entity.ActualMinutesMorning;
                modifiedCost = (entity.ActualMinutesMorning.GetValueOrDefault() * eveningFactorForExOnLeaves.GetValueOrDefault()) +
                               (entity.ActualMinutesEvening.GetValueOrDefault() * morningFactorForExOnLeaves.GetValueOrDefault());
            }
            else
            {
              overTimeRequest.FinalMinutes = entity.ActualMinutes;
              // A 0/0 ratio, for example raw and factored minutes both 0, is NaN; it is turned
              // into 0, which makes the factored minutes 0.
              calcviatedHourPrice = double.IsNaN(overTimeRequest.MinutesCountAfterFactor.GetValueOrDefault() / overTimeRequest.MinutesCount) ? 0 : (overTimeRequest.MinutesCountAfterFactor / overTimeRequest.MinutesCount);
              modifiedCost = entity.ActualMinutes.GetValueOrDefault() * calcviatedHourPrice.GetValueOrDefault();
            }
            // Not rounded here; only FinalCost is rounded below.
            overTimeRequest.FinalMinutesAfterFactor = modifiedCost;

            
            // Price per factored hour, with NaN from 0 cost over 0 hours replaced by 0.
            Double? minutesPrice = double.IsNaN(overTimeRequest.Cost.GetValueOrDefault() / overTimeRequest.HoursCountAfterFactor.GetValueOrDefault()) ? 0 : (overTimeRequest.Cost / overTimeRequest.HoursCountAfterFactor);
            // Factored minutes converted to hours and multiplied by the hourly price. For example,
            // 90 factored minutes at a price of 40 give 1.5 × 40 = 60.
            Double? hoursPrice = double.IsNaN(overTimeRequest.FinalMinutesAfterFactor.GetValueOrDefault() / 60 * minutesPrice.GetValueOrDefault()) ? 0 : (overTimeRequest.FinalMinutesAfterFactor.GetValueOrDefault() / 60 * minutesPrice.GetValueOrDefault());
            overTimeRequest.FinalCost = Math.Round(hoursPrice.GetValueOrDefault(), 3);
            _context.Entry(overTimeRequest).State = EntityState.Modified;
        }

        /// <summary>
        /// Ordered track: hands the turn to the row whose StepNumber is one above the signed row.
        /// First throws when no such row exists. The turn may be redirected to a delegate, and the
        /// next step is signed at once, through a recursive call to SaveOverTimeFinalSignatures, in
        /// two cases. One is when it falls to the same user and repeat signing is off. The other is
        /// when the track auto-approves and that user already approved another step. nextUserCode
        /// and nextSignId report the row that received the turn.
        /// </summary>
        void HandleNextApprovedOrderedStep(RequestType requestType, OverTimeRequest overTimeRequest, out int nextUserCode, out long nextSignId, OverTimeRequestFinalSignature overTimeRequestsFinalSignature, bool allowDoMultiSignatureForSameRequest, List<long> overTimeRequestSignatureCodes)
        {
            OverTimeRequestFinalSignature overtimeReqEffectiveForRow = _context.OverTimeRequestFinalSignatures.First(p => p.StepNumber == overTimeRequestsFinalSignature.StepNumber + 1 && p.OverTimeRequestId == overTimeRequestsFinalSignature.OverTimeRequestId);
            nextUserCode = overtimeReqEffectiveForRow.UserId;
            nextSignId = overtimeReqEffectiveForRow.OverTimeRequestFinalSignatureId;
            // A delegation that covers the request replaces the assigned user; 0 means no
            // delegate, so the original user keeps the turn.
            int delegatorUserCode = GetDelegatorUserCode(requestType, overTimeRequest, nextUserCode);
            if (delegatorUserCode > 0)
            {
                nextUserCode = delegatorUserCode;
            }
            // Turn 0 makes the row appear in that user's inbox and in GetCountByUser.
            overtimeReqEffectiveForRow.Turn = 0;
            overtimeReqEffectiveForRow.UserId = nextUserCode;
            _context.Entry(overtimeReqEffectiveForRow).State = EntityState.Modified;
            // Repeat signing is off and the same user holds the next step, so their decision is
            // copied onto that step.
            if (nextUserCode == overTimeRequestsFinalSignature.UserId && !allowDoMultiSignatureForSameRequest)
            {
                _context.ChangeTracker.DetectChanges();
                overtimeReqEffectiveForRow.Approved = overTimeRequestsFinalSignature.Approved;
                overtimeReqEffectiveForRow.SignatureDate = overTimeRequestsFinalSignature.SignatureDate;
                overtimeReqEffectiveForRow.SignatureTime = overTimeRequestsFinalSignature.SignatureTime;
                overtimeReqEffectiveForRow.SignatureDateHijri = overTimeRequestsFinalSignature.SignatureDateHijri;
                overtimeReqEffectiveForRow.Turn = 1;
                overtimeReqEffectiveForRow.UserId = nextUserCode;
                overtimeReqEffectiveForRow.ActualMinutes = overTimeRequestsFinalSignature.ActualMinutes;
                overtimeReqEffectiveForRow.ActualMinutesEvening = overTimeRequestsFinalSignature.ActualMinutesEvening;
                overtimeReqEffectiveForRow.ActualMinutesMorning = overTimeRequestsFinalSignature.ActualMinutesMorning;
                // The signed row's id goes into the shared list so the recursive call's open-row
                // count ignores it, because its Turn change is not yet saved. For example, with
                // steps 1 and 2 held by the same user and step 3 by another, signing step 1 adds
                // its id. The recursion then counts steps 2 and 3 as open, which is more than one,
                // and passes the turn to step 3. nextSignId ends as step 3's id.
                overTimeRequestSignatureCodes.Add(overTimeRequestsFinalSignature.OverTimeRequestFinalSignatureId);
                this.SaveOverTimeFinalSignatures(overtimeReqEffectiveForRow, out nextSignId, overTimeRequestSignatureCodes);
            }

            // Track loaded through GetById's include. It decides whether an earlier approval by
            // the same user is reused.
            var wfTrackEffectForRow = overTimeRequest.TrackCodeNavigation;
            var nextUserCode_3 = nextUserCode;
            if (wfTrackEffectForRow.AutoApproveSigSequence && nextUserCode_3 > 0)
            {
                // Looks in the database for an approval by the next user on any other step of this
                // request.
                bool firstApprovedByEmp = _context.OverTimeRequestFinalSignatures.Any(p => p.OverTimeRequestId == overTimeRequestsFinalSignature.OverTimeRequestId &&
                                                                  p.UserId == nextUserCode_3 && p.Approved == 1 && p.StepNumber != overTimeRequestsFinalSignature.StepNumber);
                if (firstApprovedByEmp)
                {
                    _context.ChangeTracker.DetectChanges();
                    // The first such approved row supplies the comment and decision copied onto
                    // the next step. The dates and minutes still come from the current signature.
                    var firstEmpOvertimeReqSignatureForRow = _context.OverTimeRequestFinalSignatures.FirstOrDefault(p => p.OverTimeRequestId == overTimeRequestsFinalSignature.OverTimeRequestId &&
                                                                   p.UserId == nextUserCode_3 && p.Approved == 1);

                    overtimeReqEffectiveForRow.SignatureComment = firstEmpOvertimeReqSignatureForRow.SignatureComment;
                    overtimeReqEffectiveForRow.Approved = firstEmpOvertimeReqSignatureForRow.Approved;
                    overtimeReqEffectiveForRow.SignatureDate = overTimeRequestsFinalSignature.SignatureDate;
                    overtimeReqEffectiveForRow.SignatureTime = overTimeRequestsFinalSignature.SignatureTime;
                    overtimeReqEffectiveForRow.SignatureDateHijri = overTimeRequestsFinalSignature.SignatureDateHijri;
                    overtimeReqEffectiveForRow.Turn = 1;
                    overtimeReqEffectiveForRow.UserId = nextUserCode_3;
                    overtimeReqEffectiveForRow.ActualMinutes = overTimeRequestsFinalSignature.ActualMinutes;
                    overtimeReqEffectiveForRow.ActualMinutesEvening = overTimeRequestsFinalSignature.ActualMinutesEvening;
                    overtimeReqEffectiveForRow.ActualMinutesMorning = overTimeRequestsFinalSignature.ActualMinutesMorning;
                    overTimeRequestSignatureCodes.Add(overTimeRequestsFinalSignature.OverTimeRequestFinalSignatureId);
                    this.SaveOverTimeFinalSignatures(overtimeReqEffectiveForRow, out nextSignId, overTimeRequestSignatureCodes);
                }
            }
        }

        /// <summary>
        /// Finds the user who should act in place of nextUserCode for this request type. First
        /// throws when nextUserCode is not a security user. A delegation counts only when it is not
        /// deleted, has a detail for the request type, and its FromDate–ToDate range, inclusive,
        /// contains the request's RecordAddDate. The result is the security user linked to the
        /// delegation's DelegatorId employee, or 0 when there is no delegation or no such user.
        /// </summary>
        int GetDelegatorUserCode(RequestType requestType, OverTimeRequest overTimeRequest, int nextUserCode)
        {
            int delegatorUserCode = 0;

            int? employeeId = _context.SecurityUsers.First(p => p.SecurityUserCode == nextUserCode).EmployeeCode;

            EmpDelegation delegatorEmployee = _context.EmpDelegations.Where(p => p.RowStatusCode != (int)RowStatusEnum.Deleted)
                                                                      .FirstOrDefault(w => w.EmployeeId == employeeId &&
                                                                                           overTimeRequest.RecordAddDate >= w.FromDate &&
                                                                                           overTimeRequest.RecordAddDate <= w.ToDate &&
                                                                                           w.EmpDelegationDetails.Any(p => p.DelegationTypeId == (int)requestType));
            if (delegatorEmployee != null)
            {
                SecurityUser userDelegateTo = _context.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegatorEmployee.DelegatorId);

                if (userDelegateTo != null)
                {
                    delegatorUserCode = userDelegateTo.SecurityUserCode;
                }
            }

            return delegatorUserCode;
        }

        /// <summary>
        /// Untracked request with its track, signatures, creator and modifier, or null when
        /// missing. SaveOverTimeFinalSignatures reads the track flags from it, while tracked copies
        /// are loaded separately for edits.
        /// </summary>
        public OverTimeRequest GetById(long id)
        {
            return _context.OverTimeRequests.Include(m => m.TrackCodeNavigation)
                                            .Include(m => m.WfOverTimeRequestFinalSignatures)
                                            .Include(p => p.CreatedByNavigation)
                                            .Include(p => p.ModifiedByNavigation)
                                            .AsNoTracking()
                                            .FirstOrDefault(p => p.OverTimeRequestId == id);
        }

        /// <summary>
        /// Every signature of one request with its status, the requesting employee and the signing
        /// user's employee, untracked for display.
        /// </summary>
        public List<OverTimeRequestFinalSignature> GetOverTimeRequestsFinalSignatures(long id)
        {
            return _context.OverTimeRequestFinalSignatures.Include(m => m.WfRequestStatus)
                                                  .Include(m => m.OverTimeRequestCodeNavigation).ThenInclude(m => m.EmployeeCodeNavigation)
                                                  .Include(m => m.UserCodeNavigation).ThenInclude(m => m.EmployeeCodeNavigation)
                                                  .AsNoTracking()
                                                  .Where(p => p.OverTimeRequestId == id)
                                                  .ToList();
        }

        /// <summary>
        /// Inbox badge count: rows where it is this user's turn (Turn 0), the request is not
        /// final-approved yet (FinalApproval 0) and the department approved it (DepartmentApproval
        /// 1). Unlike the list query, it applies no date filter.
        /// </summary>
        public int GetCountByUser(int userId)
        {
            return _context.OverTimeRequestFinalSignatures
                           .AsNoTracking().Count(p => p.Turn == 0 &&
                                            p.UserId == userId &&
                                            p.OverTimeRequestCodeNavigation.FinalApproval == 0 &&
                                            p.OverTimeRequestCodeNavigation.DepartmentApproval == 1);
        }

        /// <summary>
        /// Records one signer's decision and advances the workflow. The returned code is the next
        /// user who received the turn, and it stays 0 when the request was closed or refused.
        /// nextSignId is 0 unless an ordered step handed on the turn. The id list carries rows
        /// already signed in this pass through recursive calls; null starts an empty list.
        /// </summary>
        public int SaveOverTimeFinalSignatures(OverTimeRequestFinalSignature entity, out long nextSignId, List<long> overTimeRequestFinalSignatureCodes = null)
        {
            if (overTimeRequestFinalSignatureCodes == null)
            {
                overTimeRequestFinalSignatureCodes = new List<long>();
            }

            // Whether one user may sign several rows of the same request; read from configuration
            // on every call.
            var allowDoMultiSignatureForSameRequest = Convert.ToBoolean(
                _context.GetSqlQueryScalar("SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='WFAllowDoMultiSignatureForSameRequest'"));

            // Untracked copy used for the track flags and delegation dates; edits to the request
            // go through tracked lookups in the handlers.
            OverTimeRequest overTimeRequest = GetById(entity.OverTimeRequestId);
            WfTrack wfTrackEffectForRow = overTimeRequest.TrackCodeNavigation;
            int nextUserCode = 0;
            nextSignId = 0;
            // Tracked row matched on both id and user, so entity.UserId must be the user stored on
            // that signature.
            var overTimeRequestsFinalSignature = _context.OverTimeRequestFinalSignatures.FirstOrDefault(p => p.OverTimeRequestFinalSignatureId == entity.OverTimeRequestFinalSignatureId && p.UserId == entity.UserId);
            RequestType requestType = RequestType.OverTimeRequestFinal;

            SetSignatureValues(entity, overTimeRequestsFinalSignature);

            if (entity.Approved == 1)
            {
                // More than one row still open, meaning not Turn 1 in the database and not signed
                // in this pass, means other steps remain. For example, with three rows and the
                // first already signed, signing the second counts two and moves on. Signing the
                // third counts one and closes the request through HandleNextApproved.
                var IsNextApproved = _context.OverTimeRequestFinalSignatures.Count(b => b.OverTimeRequestId == entity.OverTimeRequestId && b.Turn != 1 && !overTimeRequestFinalSignatureCodes.Contains(b.OverTimeRequestFinalSignatureId)) > 1;
                if (IsNextApproved)
                {
                   // IsOrdered picks step-by-step hand-off over the unordered rules.
                   if(wfTrackEffectForRow.IsOrdered)
                        HandleNextApprovedOrderedStep(requestType, overTimeRequest, out nextUserCode, out nextSignId, overTimeRequestsFinalSignature, allowDoMultiSignatureForSameRequest, overTimeRequestFinalSignatureCodes);
                    else
                        HandleNextApprovedUnOrderedStep(entity, overTimeRequestFinalSignatureCodes, allowDoMultiSignatureForSameRequest, overTimeRequestsFinalSignature);
                }
                else
                {
                    HandleNextApproved(entity);
                }
            }
            else if (entity.Approved == 2)
            {
                //finalApproval=2 ->>>>>  refused
                HandleLastStepOverTimeRequestEffect(entity);
            }

            // Lets the tracker pick up all edits made above before the caller saves.
            _context.ChangeTracker.DetectChanges();

            return nextUserCode;
        }

        /// <summary>
        /// True once any signature of the request has been done (Turn 1).
        /// </summary>
        public bool CheckHaveAnySignatureDone(long overTimeRequestId)
        {
            return _context.OverTimeRequestFinalSignatures.AsNoTracking().Any(b => b.OverTimeRequestId == overTimeRequestId && b.Turn == 1);
        }
        /// <summary>
        /// Id of the latest done signature. When none exists, FirstOrDefault yields null and
        /// reading the id throws, so callers need CheckHaveAnySignatureDone to be true first.
        /// </summary>
        public long GetSignatureCodeDone(long overTimeRequestId)
        {
            var signatureCodeDone = _context.OverTimeRequestFinalSignatures.AsNoTracking()
                                    .OrderByDescending(b => b.OverTimeRequestFinalSignatureId)
                                    .FirstOrDefault(b => b.OverTimeRequestId == overTimeRequestId && b.Turn == 1).OverTimeRequestFinalSignatureId;
            return signatureCodeDone;
        }
        /// <summary>
        /// True when any request on this final-approval track is still pending.
        /// </summary>
        public bool CheckHavePendingRequestByTrackId(int trackId)
        {
            return _context.OverTimeRequests.AsNoTracking()
                                            .Where(w => w.FinalApprovalTrackCode == trackId &&
                                                        w.FinalApproval == (int)FinalApprovalWorkFlowStatusEnum.Pending).Any();
        }
        /// <summary>
        /// Step number of one signature, or 0 when the id is missing.
        /// </summary>
        public int GetSignatureStepNumber(long signatureCode)
        {
            var stepNumber = _context.OverTimeRequestFinalSignatures.AsNoTracking()
                .Where(p => p.OverTimeRequestFinalSignatureId == signatureCode)
                .Select(p => p.StepNumber)
                .SingleOrDefault();

            return stepNumber;
        }

        /// <summary>
        /// Reassigns or resets one signature row. A non-zero delegated code moves the row to that
        /// user and keeps the previous user in OldUserCode. A zero code reopens the row (Turn 0,
        /// Approved 0) and sets the request's DepartmentApproval back to 0. A null model changes
        /// nothing.
        /// </summary>
        public void SaveFinalApprovalOvertimeRequestSignatures(OverTimeRequestFinalSignature model, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode)
        {
            if (model == null) return;
            model.ChangedBy = changedBy;
            model.ChangeDate = changeDate;

            if (delegatedUserCode != 0)
            {
                model.UserId = delegatedUserCode;
                model.OldUserCode = oldUserCode;
            }
            else
            {
                model.Turn = 0;
                model.Approved = 0;
                var overTimeRequest = _context.OverTimeRequests.SingleOrDefault(p => p.OverTimeRequestId == model.OverTimeRequestId);
                if (overTimeRequest != null)
                {
                    overTimeRequest.DepartmentApproval = 0;
                    _context.Entry(overTimeRequest).State = EntityState.Modified;
                }
            }


            // Setting the state also attaches a detached model, so every column of it is written
            // on save.
            _context.Entry(model).State = EntityState.Modified;
        }

        /// <summary>
        /// Closes the signature's request as refused (FinalApproval 2) with a fixed reason text;
        /// the signature row itself is not changed. A null model or a missing request changes
        /// nothing.
        /// </summary>
        public void UpdateFinalApprovalOvertimeRequestSignaturesForNotActiveEmps(OverTimeRequestFinalSignature model)
        {
            if (model == null) return;

            var overTimeRequest = _context.OverTimeRequests.SingleOrDefault(p => p.OverTimeRequestId == model.OverTimeRequestId);
            if (overTimeRequest != null)
            {
                overTimeRequest.FinalApproval = 2;
                overTimeRequest.RequestReason = "Updated To refused Because Employee Is Not Active Any More";
                _context.Entry(overTimeRequest).State = EntityState.Modified;
            }
        }

        /// <summary>
        /// The searching user's final-approval signatures whose turn it is (Turn 0), under the same
        /// filters as their list, oldest request day first, with the employee named in the language.
        /// </summary>
        public List<OverTimeRequestCalculateEmpOvertimeModel> CalculateEmployeesOvertimeFinal(RequestSearchModel searchModel, Languages language)
        {
            // Reuses the list query so this calculation and the signer's list use the same
            // filters. The new OrderBy replaces the list's newest-first order. The projection runs
            // in the database, so only the listed columns are read, and a null overtime type
            // becomes 0.
            return GetOverTimeRequestFinalSignaturesByUserQueryable(searchModel)
                .Where(p => p.Turn == 0)
                .OrderBy(p => p.OverTimeRequestCodeNavigation.RequestDate)
                .Select(p => new OverTimeRequestCalculateEmpOvertimeModel
                {
                    OverTimeRequestFinalSignatureId = p.OverTimeRequestFinalSignatureId,
                    OverTimeRequestId = p.OverTimeRequestId,
                    EmployeeId = p.OverTimeRequestCodeNavigation.EmployeeId,
                    EmployeeName = language == Languages.Arabic ? p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.ArabicName : p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.Name,
                    RequestDate = p.OverTimeRequestCodeNavigation.RequestDate,
                    TimeFrom = p.OverTimeRequestCodeNavigation.TimeFrom,
                    TimeTo = p.OverTimeRequestCodeNavigation.TimeTo,
                    MinutesCount = p.OverTimeRequestCodeNavigation.MinutesCount,
                    OvertimeTypeCode = p.OverTimeRequestCodeNavigation.OvertimeTypeCode ?? 0,
                    DependOn = p.OverTimeRequestCodeNavigation.DependOn,
                    OvertimeEffectCode = p.OverTimeRequestCodeNavigation.OvertimeEffectCode,
                    CostCenter = p.OverTimeRequestCodeNavigation.CostCenter,
                    ActualMinutes = p.ActualMinutes,
                    ActualMinutesMorning = p.ActualMinutesMorning,
                    ActualMinutesEvening = p.ActualMinutesEvening
                }).ToList();
        }
    }
}
