/*
 * Validates, splits, saves and announces a vacation request made of several parts, each part a
 * date range of one vacation type. A save checks the whole request with CheckValidation and may
 * cut parts at month ends with SplitVacation. Each part is then checked against its type's date,
 * limit, hiring, repeat, balance and day-off rules, and copied onto the request's own fields by
 * PrepareVacationModelForSave. Approval signatures come either from the track's steps or from the
 * replacement employee alone. Mails, in-app notifications and push notifications are rendered from
 * templates; the mail's type names are the ones PrepareVacationModelForSave collected on the
 * model. All data access goes through _unitOfWork, and objects are copied through _mapper.
 */
using AutoMapper;
using BLL.Workflow._IAppServices.AttendanceRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using DALTATO.Exceptions;
using Logging;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.AttendanceRequests.Resource;
using Models.Workflow.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static BLL.Workflow.Constants.EnumsData;

namespace BLL.Workflow.AppServices.AttendanceRequests
{
    // The piece of CombinedVacationRequestAppService that the first commit lacks: its constructor,
    // the rules its save runs on each part, the rows it saves, and its mails and notifications.
    public partial class CombinedVacationRequestAppService
    {
        /// <summary>
        /// Hands the unit of work and mapper to the base class; the helpers below use them as
        /// _unitOfWork and _mapper.
        /// </summary>
        public CombinedVacationRequestAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }

        /// <summary>
        /// The request as a whole: it has parts, each part ends on or after its start, and each
        /// part's type gets the comment, attachment and replacement it asks for; an edit is only
        /// of a request that nobody signed yet, by the one who made it.
        /// </summary>
        private void CheckValidation(CombinedVacationRequestDto model, bool isAdd, bool hideReplacementEmployee)
        {
            if (!isAdd)
            {
                // Finds the stored parts by the request's unit number and rereads the first one by
                // id; a unit with no stored parts gives null, which is reported as a missing
                // request.
                VacationRequest stored = _unitOfWork.CombinedVacationRequestRepo.CombinedVacationsRequestDetails(model.UnitNumber)
                    .Select(p => _unitOfWork.CombinedVacationRequestRepo.GetById(p.VacationRequestId)).FirstOrDefault();
                if (stored == null)
                    throw new CustomException(ValidationMessageRes.MsgRequestNotExist);
                // An edit from the signature screen (DisplayFromSig) skips this check. Otherwise
                // only the creator may edit, and only while department approval is still Unseen
                // and no signature is approved or refused.
                if (!model.DisplayFromSig && (stored.AddBy != model.ModifiedBy || stored.DepartmentApproval != (byte)RequestStatusEnum.Unseen
                    || stored.VacationRequestSignatures.Any(s => s.Approved == (int)RequestStatusEnum.Approved || s.Approved == (int)RequestStatusEnum.Refused)))
                    throw new CustomException(CombinedVacationRequestRes.MsgCantEditRequestHaveAction);
            }
            // The comment and attachment belong to the whole request, so one part whose type
            // demands them makes them required for all.
            foreach (CombinedVacationsRequestDetailDto detail in model.CombinedVacationsRequestDetails)
            {
                // Only dates are compared, so a one-day part has ToDate equal to FromDate and
                // passes.
                if (detail.ToDate.Date < detail.FromDate.Date)
                    throw new CustomException(CombinedVacationRequestRes.MsgToDateBeforeFromDate);
                VacationType vacationType = _unitOfWork.VacationTypeRepo.GetById(detail.VacationTypeId);
                if (vacationType.MandatoryComment && string.IsNullOrEmpty(model.Comment))
                    throw new CustomException(CombinedVacationRequestRes.MsgCommentRequired);
                if (vacationType.AttachedFileMandatory && (model.RequestsFiles == null || !model.RequestsFiles.Any()))
                    throw new CustomException(CombinedVacationRequestRes.MsgAttachmentRequired);
                // When hideReplacementEmployee is set, a type's demand for a replacement is
                // ignored.
                if (vacationType.ReplacementEmployeeRequired && !hideReplacementEmployee && model.ReplacementEmployeeCode == null)
                    throw new CustomException(CombinedVacationRequestRes.MsgReplacementEmployeeRequired);
            }
        }

        /// <summary>
        /// Splits each part of a type that allows it (CanSplitVacation) at the ends of the months it
        /// spans, so that every part lies in one month.
        /// </summary>
        private CombinedVacationRequestDto SplitVacation(CombinedVacationRequestDto model)
        {
            var details = new List<CombinedVacationsRequestDetailDto>();
            foreach (CombinedVacationsRequestDetailDto detail in model.CombinedVacationsRequestDetails)
            {
                // Parts of a type that cannot split, and parts inside one calendar month, are kept
                // unchanged.
                if (!_unitOfWork.VacationTypeRepo.GetById(detail.VacationTypeId).CanSplitVacation || (detail.FromDate.Year == detail.ToDate.Year && detail.FromDate.Month == detail.ToDate.Month))
                {
                    details.Add(detail);
                    continue;
                }
                // The first piece starts on the part's own first day and later pieces on the 1st
                // of each following month. For example, 2024-01-25 to 2024-03-10 becomes
                // 01-25..01-31 (7 days), 02-01..02-29 (29 days) and 03-01..03-10 (10 days).
                for (DateTime from = detail.FromDate.Date; from <= detail.ToDate.Date; from = new DateTime(from.Year, from.Month, 1).AddMonths(1))
                {
                    // Last day of the month that from falls in: the 1st of the next month minus
                    // one day.
                    DateTime monthEnd = new DateTime(from.Year, from.Month, 1).AddMonths(1).AddDays(-1);
                    DateTime to = monthEnd < detail.ToDate.Date ? monthEnd : detail.ToDate.Date;
                    // Mapping the DTO onto its own type gives a fresh piece carrying all of the
                    // part's other fields.
                    CombinedVacationsRequestDetailDto part = _mapper.Map<CombinedVacationsRequestDetailDto, CombinedVacationsRequestDetailDto>(detail);
                    // Only the first piece keeps the stored id, so an edit updates that row. Later
                    // pieces get 0, which PrepareVacationModelForSave turns into null, a new row.
                    part.VacationRequestId = from == detail.FromDate.Date ? detail.VacationRequestId : 0;
                    part.FromDate = from;
                    part.ToDate = to;
                    // The Hijri dates no longer match the piece's new bounds, so they are cleared.
                    part.FromDateHijri = null;
                    part.ToDateHijri = null;
                    // Counts days inclusively; a piece never spans more than 31 days, so the count
                    // fits a byte. EffectDaysCount is set to the same number.
                    part.DaysCount = (byte)((to - from).Days + 1);
                    part.EffectDaysCount = part.DaysCount;
                    details.Add(part);
                }
            }
            // The split list replaces the parts on the same model, which is also returned.
            model.CombinedVacationsRequestDetails = details;
            return model;
        }

        /// <summary>
        /// True when two different entries share at least one day; 1–5 and 5–8 overlap on day 5.
        /// Each part is compared with every other part.
        /// </summary>
        private static bool HasOverlappingRequests(List<CombinedVacationsRequestDetailDto> details)
        {
            return details.Any(p => details.Any(q => q != p && q.FromDate.Date <= p.ToDate.Date && q.ToDate.Date >= p.FromDate.Date));
        }

        /// <summary>
        /// A type submitted before its day (SubmitBeforRequestDate) is asked for by its first day,
        /// and one with MustRequestBeforeDays that many days before it.
        /// </summary>
        private void CheckRequestDateValidationByRequestType(CombinedVacationsRequestDetailDto detail, DateTime addDate)
        {
            VacationType vacationType = _unitOfWork.VacationTypeRepo.GetById(detail.VacationTypeId);
            // Submitting on the first day itself is allowed; only a later add date fails.
            if (vacationType.SubmitBeforRequestDate && addDate.Date > detail.FromDate.Date)
                throw new CustomException(CombinedVacationRequestRes.MsgRequestDateNotValid);
            // With MustRequestBeforeDays 3 and a first day on the 10th, adding on the 8th gives 2
            // and fails, while adding on the 7th gives 3 and passes. An add date after the first
            // day gives a negative gap.
            if (vacationType.MustRequestBeforeDays.HasValue && (detail.FromDate.Date - addDate.Date).Days < vacationType.MustRequestBeforeDays)
                throw new CustomException(string.Format(CombinedVacationRequestRes.MsgMustRequestBeforeDays, vacationType.MustRequestBeforeDays));
        }

        /// <summary>The days of the type in the part's month, with the employee's other requests, stay within MaxDaysPerMonth.</summary>
        private void CheckMaxDaysPerMonthValidation(CombinedVacationRequestDto model, CombinedVacationsRequestDetailDto detail)
        {
            VacationType vacationType = _unitOfWork.VacationTypeRepo.GetById(detail.VacationTypeId);
            if (!vacationType.MaxDaysPerMonth.HasValue)
                return;
            // The window is the calendar month of the part's first day.
            DateTime monthStart = new DateTime(detail.FromDate.Year, detail.FromDate.Month, 1);
            if (DaysIn(model, detail.VacationTypeId, monthStart, monthStart.AddMonths(1).AddDays(-1)) > vacationType.MaxDaysPerMonth)
                throw new CustomException(string.Format(CombinedVacationRequestRes.MsgMaxDaysPerMonth, vacationType.MaxDaysPerMonth));
        }

        /// <summary>
        /// The days of the type in the part's week (starting on DayStartOfWeekCode, 0 Sunday), with
        /// the employee's other requests, stay within MaxDaysPerWeek.
        /// </summary>
        private void CheckMaxDaysPerWeekValidation(CombinedVacationRequestDto model, CombinedVacationsRequestDetailDto detail)
        {
            VacationType vacationType = _unitOfWork.VacationTypeRepo.GetById(detail.VacationTypeId);
            if (!vacationType.MaxDaysPerWeek.HasValue)
                return;
            // Steps back to the week's first day. With DayStartOfWeekCode 6 (Saturday) and a
            // Tuesday start (2), (2 - 6 + 7) % 7 = 3, so it goes back three days. The +7 keeps the
            // operand non-negative, and a null code counts as Sunday.
            DateTime weekStart = detail.FromDate.Date.AddDays(-(((int)detail.FromDate.DayOfWeek - vacationType.DayStartOfWeekCode.GetValueOrDefault() + 7) % 7));
            if (DaysIn(model, detail.VacationTypeId, weekStart, weekStart.AddDays(6)) > vacationType.MaxDaysPerWeek)
                throw new CustomException(string.Format(CombinedVacationRequestRes.MsgMaxDaysPerWeek, vacationType.MaxDaysPerWeek));
        }

        /// <summary>The days of the type between the dates: this request's parts and the employee's other live requests.</summary>
        private int DaysIn(CombinedVacationRequestDto model, byte vacationTypeId, DateTime fromDate, DateTime toDate)
        {
            // Clips each matching part to the window and counts its days inclusively. For a window
            // of Jan 1–31 and a part from Jan 28 to Feb 3, that is Jan 28–31, 4 days.
            int requestDays = model.CombinedVacationsRequestDetails.Where(p => p.VacationTypeId == vacationTypeId && p.FromDate.Date <= toDate && p.ToDate.Date >= fromDate)
                .Sum(p => ((p.ToDate.Date < toDate ? p.ToDate.Date : toDate) - (p.FromDate.Date > fromDate ? p.FromDate.Date : fromDate)).Days + 1);
            // Adds the days the repository finds for the employee's other requests of the type in
            // the same window.
            return requestDays + _unitOfWork.CombinedVacationRequestRepo.GetVacationDaysInPeriod(model.EmployeeId, vacationTypeId, fromDate, toDate, model.UnitNumber);
        }

        /// <summary>
        /// The part keeps to its type: a fixed number of days (FixedNumberOfDays), enough months
        /// since hiring (HiringFromMonths), and not repeated sooner than the type allows.
        /// </summary>
        private void CheckCombindVacationDetailsValidation(CombinedVacationRequestDto model, CombinedVacationsRequestDetailDto detail)
        {
            VacationType vacationType = _unitOfWork.VacationTypeRepo.GetById(detail.VacationTypeId);
            // Compared with the part's own DaysCount, so after a split each monthly piece is
            // checked alone.
            if (vacationType.FixedNumberOfDays.HasValue && detail.DaysCount != vacationType.FixedNumberOfDays)
                throw new CustomException(string.Format(CombinedVacationRequestRes.MsgFixedNumberOfDays, vacationType.FixedNumberOfDays));
            if (vacationType.HiringFromMonths.HasValue)
            {
                Employee employee = _unitOfWork.EmployeeRepo.GetById(model.EmployeeId);
                DateTime hiringDate = employee.HiringDate.GetValueOrDefault();
                // Whole months from hiring to the part's first day, one less when the day of month
                // is not reached yet. Hired 2023-03-15 with a start of 2023-09-10 gives 9 - 3 - 1
                // = 5. Without a hiring date the default year 1 is used, which yields a large
                // count.
                int months = (detail.FromDate.Year - hiringDate.Year) * 12 + detail.FromDate.Month - hiringDate.Month - (detail.FromDate.Day < hiringDate.Day ? 1 : 0);
                if (months < vacationType.HiringFromMonths)
                    throw new CustomException(string.Format(CombinedVacationRequestRes.MsgHiringFromMonthsNotValid, vacationType.HiringFromMonths));
            }
            // The repeat rule applies only when the type has RepeatVacationTypeCode, and it is
            // checked from the part's first day.
            if (vacationType.RepeatVacationTypeCode.HasValue && CheckEmployeeRepeatVacation(vacationType, model, vacationType.VacationCode, detail.FromDate, 0))
                throw new CustomException(CombinedVacationRequestRes.MsgRepeatVacation);
        }

        /// <summary>
        /// A part taken from a balance (its type's collect code) stays within the balance the
        /// employee has then, or within the allowance above it (CanTakeVacationAboveBalance).
        /// </summary>
        private void CheckVacationCollectCode(CombinedVacationRequestDto model, CombinedVacationsRequestDetailDto detail)
        {
            // A collect code outside VacationCollectCode means the part draws on no balance, so
            // nothing is checked.
            int vacationCollectCode = _unitOfWork.WfCommenRepo.GetVacationCollectCode(detail.VacationTypeId);
            if (!Enum.IsDefined(typeof(WorkflowEnums.VacationCollectCode), vacationCollectCode))
                return;
            double balance = GetEmployeeVacationBalanceSeperated(model.EmployeeId, model.AddDate, model.AddDateHijri, vacationCollectCode,
                detail.FromDate, detail.FromDateHijri, detail.ToDate, detail.ToDateHijri);
            // Going over the balance fails unless CanTakeVacationAboveBalance allows the
            // overdraft. The message shows the balance rounded to two decimals and the employee
            // code.
            if (detail.DaysCount > balance && !CanTakeVacationAboveBalance(detail.DaysCount, balance, vacationCollectCode))
                throw new CustomException(string.Format(CombinedVacationRequestRes.MsgBalanceNotEnough, detail.DaysCount, Math.Round(balance, 2)) +
                    "(" + CombinedVacationRequestRes.EmployeeCodeLabel + ":" + model.EmployeeId + ")");
        }

        /// <summary>
        /// In the first months after hiring that the employee's calculation way names (Months1,
        /// Months2; 9999 for no limit), no annual vacation is taken yet.
        /// </summary>
        private void VacationCalculationWaysforFirstMonthsAfterHiring(CombinedVacationRequestDto model, int vacationCollectCode)
        {
            Employee employee = _unitOfWork.EmployeeRepo.GetById(model.EmployeeId);
            VacationCalculationWay calculationWay = _unitOfWork.CombinedVacationRequestRepo.GetVacationCalculationWayByCode(employee.VacationCalcCode.GetValueOrDefault());
            // A Months1 of 9999, or no calculation way at all, leaves no limit.
            int? firstMonths = calculationWay?.Months1 == 9999 ? null : calculationWay?.Months1;
            DateTime hiringDate = employee.HiringDate.GetValueOrDefault();
            // Counts calendar months only, ignoring days: hired Jan 31 and added Feb 1 counts as 1
            // month.
            int monthsWorked = (model.AddDate.Year - hiringDate.Year) * 12 + model.AddDate.Month - hiringDate.Month;
            if (firstMonths.HasValue && monthsWorked < firstMonths)
                throw new CustomException(string.Format(CombinedVacationRequestRes.MsgHiringFromMonthsNotValid, firstMonths));
        }

        /// <summary>A day-off part (collect code DayOff) takes no day that a live compensation request stands on.</summary>
        private void CheckCompensationDateValidation(CombinedVacationsRequestDetailDto detail, VacationRequest entity, int vacationCollectCode)
        {
            if (vacationCollectCode != (int)WorkflowEnums.VacationCollectCode.DayOff)
                return;
            // Checks each day of the part inclusively, one repository query per day, and stops at
            // the first day that is already taken.
            for (DateTime day = detail.FromDate.Date; day <= detail.ToDate.Date; day = day.AddDays(1))
                if (_unitOfWork.CompensationDayOfRequestRepo.CheckExistRequestWithMission(entity.EmployeeId, day))
                    throw new CustomException(CombinedVacationRequestRes.MsgEmployeeHaveOverlappedRequests + "(" + CombinedVacationRequestRes.EmployeeCodeLabel + ":" + entity.EmployeeId + ")");
        }

        /// <summary>
        /// Puts the part into the request's own fields, as the row to save: its type, days, year and
        /// month, and the type's names in the request's name lists.
        /// </summary>
        private void PrepareVacationModelForSave(CombinedVacationRequestDto model, CombinedVacationsRequestDetailDto detail)
        {
            // Year and month come from the Hijri or Gregorian first day, as
            // AppConfiguration.IsHijri says.
            DateUtilities.GetYearMonthFromDate(AppConfiguration.IsHijri, detail.FromDate, detail.FromDateHijri, out int year, out int month);
            detail.PYear = (short)year;
            detail.Period = (byte)month;
            // An id of 0 marks a new part and becomes null on the request.
            model.VacationRequestId = detail.VacationRequestId == 0 ? null : detail.VacationRequestId;
            model.VacationTypeId = detail.VacationTypeId;
            model.FromDate = detail.FromDate;
            model.ToDate = detail.ToDate;
            model.FromDateHijri = detail.FromDateHijri;
            model.ToDateHijri = detail.ToDateHijri;
            model.TimeFrom = detail.TimeFrom;
            model.TimeTo = detail.TimeTo;
            model.ShowVacationTime = detail.ShowVacationTime;
            model.DaysCount = detail.DaysCount;
            model.EffectDaysCount = detail.EffectDaysCount;
            model.MissionPlace = detail.MissionPlace;
            model.MissionPlaceCode = detail.MissionPlaceCode;
            model.PYear = detail.PYear;
            model.Period = detail.Period;
            VacationType vacationType = _unitOfWork.VacationTypeRepo.GetById(detail.VacationTypeId);
            // Names are appended, not replaced, so calling this for each part collects every
            // part's type, with repeats. GetEmailTemplateForRequest joins these lists.
            model.VacationTypeNameList.Add(vacationType.Name);
            model.VacationTypeNameArList.Add(vacationType.Arabic_Name);
        }

        /// <summary>Removes the stored parts of the request that the edit left out.</summary>
        private List<AuditDataModel> DeleteVacationNotFound(CombinedVacationRequestDto model)
        {
            // New parts carry id 0, which matches no stored row, so only stored parts missing from
            // the edit are removed.
            List<int> kept = model.CombinedVacationsRequestDetails.Select(p => p.VacationRequestId).ToList();
            foreach (VacationRequest stored in _unitOfWork.CombinedVacationRequestRepo.CombinedVacationsRequestDetails(model.UnitNumber).Where(p => !kept.Contains(p.VacationRequestId)))
                _unitOfWork.CombinedVacationRequestRepo.Remove(stored.VacationRequestId);
            // Commits the removals and returns their audit entries.
            return _unitOfWork.CommitTransaction();
        }

        /// <summary>Stages the request's files as the files of its unit.</summary>
        private void SaveRequestsFiles(CombinedVacationRequestDto model, bool isAdd)
        {
            // Files are stored under the unit number and the attendance-vacation source, so they
            // belong to the whole request rather than to one part.
            _unitOfWork.WfCommenRepo.SaveRequestsFiles(model.UnitNumber, (int)RequestSource.AttendanceVacationRequest, _mapper.Map<List<RequestsFile>>(model.RequestsFiles));
        }

        private List<RequestsFile> GetRequestsFiles(long unitNumber, int requestSourceCode)
        {
            return _unitOfWork.WfCommenRepo.GetRequestsFiles(unitNumber, requestSourceCode);
        }

        /// <summary>
        /// A null request id becomes 0, and the user ids are de-duplicated.
        /// </summary>
        private static EmployeeSendEmailModel PrepareSendEmailModel(CombinedVacationRequestDto model, List<EmployeeDto> employees)
        {
            return new EmployeeSendEmailModel
            {
                EmployeeCode = model.EmployeeId,
                RequestId = model.VacationRequestId.GetValueOrDefault(),
                TrackCode = model.TrackCode,
                ToMailingList = employees,
                UserIdz = employees.Select(p => p.UserId).Distinct().ToList()
            };
        }

        /// <summary>
        /// Signatures along the request's track: the first approver's turn first (the delegate in
        /// their place when one stands in), then each later step that finds an active approver.
        /// Returns the first approver, to mail.
        /// </summary>
        private List<EmployeeDto> SaveVacationRequestSignatures(VacationRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, out List<int> userIdz)
        {
            lstMailAddresses = new List<EmployeeDto>();
            userIdz = new List<int>();
            WfTrack track = _unitOfWork.TrackRepo.GetById(entity.TrackCode);
            // Administrator steps are left out, and the rest are taken in step order.
            List<WfTrackDetail> steps = track.WfTrackDetails.Where(p => p.UserTypeId != (int)UserType.WfProcedureAdministrator).OrderBy(p => p.StepNumber).ToList();
            var signatures = new List<VacationRequestSignature>();
            // Counts dropped steps so that saved step numbers close up: with steps 1, 2 and 3 and
            // step 2 dropped, the saved numbers are 1 and 2.
            int skipped = 0;
            foreach (WfTrackDetail step in steps)
            {
                // The first step is the first one left after filtering; an empty track runs no
                // loop and saves nothing.
                bool first = step == steps[0];
                EmployeeDto approver = GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeId, step.UserTypeId, step.UserId), step.UserTypeId, step.UserId);
                if (first)
                {
                    // The first step cannot be skipped: it must resolve to a user, and that user
                    // must be active.
                    if (approver == null || approver.UserId == 0)
                        throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(step.UserTypeId)));
                    if (approver.Active == (byte)ActiveEnum.NotActive)
                        throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(approver.UserId), GetUserTypeName(step.UserTypeId)));
                    // Looks for a delegation on the request's add date; when found, the delegate
                    // takes the first approver's place both in the signature and in the mail.
                    EmployeeDto delegate_ = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(entity.AddDate, approver.EmployeeCode, RequestType.VacationRequest, entity.EmployeeId));
                    if (delegate_ != null && delegate_.Active == (byte)ActiveEnum.NotActive)
                        throw new CustomException(string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(delegate_.UserId), GetUserTypeName(step.UserTypeId)));
                    approver = delegate_ ?? approver;
                    lstMailAddresses.Add(approver);
                }
                else if (approver == null || approver.UserId == 0 || approver.Active == (byte)ActiveEnum.NotActive || (track.IgnoreDuplicateUser && signatures.Any(p => p.UserId == approver.UserId)))
                {
                    // Only a step with no user fails, and only when it is not Skippable. Inactive
                    // users, and users already signing on an IgnoreDuplicateUser track, are
                    // dropped.
                    if (!step.Skippable && (approver == null || approver.UserId == 0))
                        throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(step.UserTypeId)));
                    skipped++;
                    continue;
                }
                // The first signer gets turn 0 and every later signer gets turn 2.
                signatures.Add(new VacationRequestSignature
                {
                    UserId = approver.UserId,
                    StepNumber = step.StepNumber - skipped,
                    Turn = first ? 0 : 2,
                    Approved = (byte)RequestStatusEnum.Unseen,
                    VacationRequestId = entity.VacationRequestId,
                    UserTypeCode = step.UserTypeId
                });
            }
            // Signatures are saved only when adding. On an edit they are still built, so the
            // checks above still run, but userIdz stays empty.
            if (isAdd && signatures.Any())
            {
                entity.VacationRequestSignatures = signatures;
                _unitOfWork.CombinedVacationRequestRepo.SaveRequestSignatures(entity);
                // On an ordered track only the turn-0 signer is notified; otherwise every signer
                // is.
                userIdz = signatures.Where(p => !track.IsOrdered || p.Turn == 0).Select(p => p.UserId).Distinct().ToList();
            }
            return lstMailAddresses;
        }

        /// <summary>
        /// With replacement approval on, the replacement employee signs first, alone: their
        /// signature (IsReplacementEmployee) is the request's only one until they answer.
        /// </summary>
        private List<EmployeeDto> SaveReplacementEmployee(VacationRequest entity, bool isAdd, out List<EmployeeDto> orderedEmployees, out List<int> userIdz)
        {
            // The replacement is looked up as an employee-type user; a missing code becomes 0 and
            // fails the check below.
            EmployeeDto replacement = GetEmployeeByUserType(entity.ReplacementEmployeeCode.GetValueOrDefault(), (int)DAL.Workflow.Models.UserTypeEnum.Employee);
            if (replacement == null || replacement.UserId == 0)
                throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, CombinedVacationRequestRes.EmployeeCodeLabel + " " + entity.ReplacementEmployeeCode));
            orderedEmployees = new List<EmployeeDto> { replacement };
            userIdz = new List<int> { replacement.UserId };
            // On an edit nothing is saved, but the replacement is still returned for mail and
            // notification.
            if (isAdd)
            {
                entity.VacationRequestSignatures = new List<VacationRequestSignature>
                {
                    new VacationRequestSignature { UserId = replacement.UserId, StepNumber = 0, Turn = 0, Approved = (byte)RequestStatusEnum.Unseen, VacationRequestId = entity.VacationRequestId, UserTypeCode = (int)DAL.Workflow.Models.UserTypeEnum.Employee, IsReplacementEmployee = true }
                };
                _unitOfWork.CombinedVacationRequestRepo.SaveRequestSignatures(entity);
            }
            return orderedEmployees;
        }

        /// <summary>
        /// Same lookup with no specific user id, given as 0.
        /// </summary>
        private EmployeeDto GetEmployeeByUserType(int employeeCode, int userTypeId)
        {
            return GetEmployeeByUserType(employeeCode, userTypeId, 0);
        }

        /// <summary>With an alternate address, every recipient's mail goes to it.</summary>
        private static void UpdateMailingList(List<EmployeeDto> mailingList, string alternateReceiveEmail)
        {
            // Overwrites EMail on the caller's own objects, so the caller's list changes too.
            if (!string.IsNullOrEmpty(alternateReceiveEmail))
                mailingList.ForEach(p => p.EMail = alternateReceiveEmail);
        }

        private Task SendMailAsync(CombinedVacationRequestDto model, List<EmployeeDto> toMailingList, EmailTemplateCodes emailTemplateCode)
        {
            // The sender is the modifier when one is set and positive; otherwise it is the
            // creator.
            int creator = model.ModifiedBy.GetValueOrDefault() > 0 ? model.ModifiedBy.Value : model.AddBy;
            // The mail is sent before returning, and the returned task is already complete. The
            // template may be null when none exists.
            SendRequestMail(new SendCommonMailDto
            {
                EmailTemplateDto = GetEmailTemplateForRequest(model, emailTemplateCode, toMailingList, creator, 0),
                ActionBy = creator,
                lstMailAddresses = toMailingList,
                RequestId = model.VacationRequestId.GetValueOrDefault(),
                TrackCode = model.TrackCode,
                RequestTypeId = RequestTypes.CombinedVacationsRequest
            });
            return Task.CompletedTask;
        }

        /// <summary>
        /// The template of the code (or, when templateCode is set, of that template code) rendered
        /// with the request's employee, days and types; null when there is no such template.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(CombinedVacationRequestDto model, EmailTemplateCodes emailTemplateCode, List<EmployeeDto> lstMailAddresses, int creator, int templateCode)
        {
            DAL.Workflow.Models.EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(model.EmployeeId, AppConfiguration.CurrentLanguage, 0);
            // A positive templateCode takes precedence over the enum code, and the employee's
            // level selects the template, 0 when there is no employee info.
            EmailTemplateDto template = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate(templateCode > 0 ? templateCode : (int)emailTemplateCode, employee?.LevelCode ?? 0, null, 0, 0));
            if (template == null)
                return null;
            // The signatory named in the mail is the sender passed in as creator.
            SecurityUser signatory = _unitOfWork.SecurityUserRepo.GetById(creator);
            WfRequestTypeDto requestType = _mapper.Map<WfRequestTypeDto>(_unitOfWork.WfCommenRepo.GetRequestType(RequestTypes.CombinedVacationsRequest));
            // The date range is the earliest start and latest end over all parts, and the days are
            // their sum. Min and Max throw on an empty part list.
            var fields = new CombinedVacationRequestFields
            {
                EmployeeName = employee?.English_Name,
                EmployeeNameAr = employee?.Arabic_Name,
                DepartmentName = employee?.DepartmentName,
                DepartmentNameAr = employee?.DepartmentNameAr,
                SectionName = employee?.SectionName,
                SectionNameAr = employee?.SectionNameAr,
                FromDate = model.CombinedVacationsRequestDetails.Min(p => p.FromDate).ToString("yyyy-MM-dd"),
                ToDate = model.CombinedVacationsRequestDetails.Max(p => p.ToDate).ToString("yyyy-MM-dd"),
                DaysCount = model.CombinedVacationsRequestDetails.Sum(p => p.DaysCount).ToString(),
                VacationTypes = string.Join(", ", model.VacationTypeNameList),
                VacationTypesAr = string.Join(", ", model.VacationTypeNameArList),
                SignatoryName = signatory?.Name,
                SignatoryNameAr = signatory?.Arabic_Name,
                SignatureLink = GetSignatureLink(requestType, model.UnitNumber, lstMailAddresses.FirstOrDefault()?.UserId ?? 0)
            };
            // Body and subject are rendered with the same fields.
            template.Body = template.Body.RazorParse(fields);
            template.Subject = template.Subject.RazorParse(fields);
            return template;
        }

        /// <summary>An in-app notification of the request to the users, with the mail's subject and body.</summary>
        private void SendWorkFlowNotificationToUser(DateTime date, int requestId, EmailTemplateDto emailTemplate, List<int> userIds, int creator)
        {
            // Subject and body are null when there is no template; the notification goes to each
            // given user.
            _unitOfWork.WfCommenRepo.AddNotification(new Notification
            {
                NotificationDate = date,
                RequestTypeId = RequestTypes.CombinedVacationsRequest,
                RequestId = requestId,
                Subject = emailTemplate?.Subject,
                Body = emailTemplate?.Body,
                CreatedBy = creator
            }, userIds);
            // Committed at once, separately from the request's own save.
            _unitOfWork.Commit();
        }

        /// <summary>Renders the request type's notification template for the request and hands it to the push service.</summary>
        private void SendFirebaseNotification(CombinedVacationRequestDto model, FirebaseNotificationCommenDto firebaseNotification)
        {
            // The template is chosen by notification code and request type.
            MobileNotificationTemplateDto template = _mapper.Map<MobileNotificationTemplateDto>(
                _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType, 0));
            if (template != null)
            {
                DAL.Workflow.Models.EmployeeInfo employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(model.EmployeeId, AppConfiguration.CurrentLanguage, 0);
                // Only the employee names and the signature link are filled for push messages.
                var fields = new CombinedVacationRequestFields { EmployeeName = employee?.English_Name, EmployeeNameAr = employee?.Arabic_Name, SignatureLink = firebaseNotification.SignatureLink };
                template.Body = template.Body.RazorParse(fields);
                template.Arabic_Body = template.Arabic_Body.RazorParse(fields);
            }
            // A null template is passed on as it is.
            firebaseNotification.MobileNotificationTemplate = template;
            base.SendFirebaseNotification(firebaseNotification);
        }

        /// <summary>
        /// The employee's balances by kind when the request was made, reckoned over the request's
        /// days, and what they come to after the request's parts of each kind.
        /// </summary>
        private EmployeeVacationBalanceDto GetEmployeeDetailsAndVacationBalance(int actionBy, int employeeCode, DateTime addDate, DateTime fromDate, DateTime toDate, long unitNumber)
        {
            // The stored parts of the unit; a new, unsaved request has none.
            List<VacationRequest> parts = _unitOfWork.CombinedVacationRequestRepo.CombinedVacationsRequestDetails(unitNumber);
            // Every balance kind is reckoned over the same date range, without Hijri dates.
            double Balance(WorkflowEnums.VacationCollectCode code) => GetEmployeeVacationBalanceSeperated(employeeCode, addDate, null, (int)code, fromDate, null, toDate, null);
            // Sums the stored days of each part whose type maps to the code, with one collect-code
            // lookup per part. An annual balance of 20 with annual parts of 5 and 3 days leaves
            // AnualAfter at 12.
            double Taken(WorkflowEnums.VacationCollectCode code) => parts.Where(p => _unitOfWork.WfCommenRepo.GetVacationCollectCode(p.VacationTypeId) == (int)code).Sum(p => (double)p.DaysCount);
            var result = new EmployeeVacationBalanceDto
            {
                Anual = Balance(WorkflowEnums.VacationCollectCode.Vacations),
                DayOff = Balance(WorkflowEnums.VacationCollectCode.DayOff),
                Holiday = Balance(WorkflowEnums.VacationCollectCode.Holidays),
                Other = Balance(WorkflowEnums.VacationCollectCode.Missions),
                ShowEstimatedBalance = parts.Any()
            };
            result.AnualAfter = result.Anual - Taken(WorkflowEnums.VacationCollectCode.Vacations);
            result.DayOffAfter = result.DayOff - Taken(WorkflowEnums.VacationCollectCode.DayOff);
            result.HolidayAfter = result.Holiday - Taken(WorkflowEnums.VacationCollectCode.Holidays);
            result.OtherAfter = result.Other - Taken(WorkflowEnums.VacationCollectCode.Missions);
            return result;
        }
    }
}
