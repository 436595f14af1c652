/*
 * Handles the final-signature stage of overtime requests. It lists a user's final signatures and
 * builds the signing screen, recomputing overtime minutes from attendance, shift, vacation or
 * permission data. It also saves a signer's decision. PrepareOverTimeFinal,
 * GetFinalSigWithDetails, SetPropAndValidateWhenSaveFromIndex and CalculateEmployeesOvertimeFinal
 * use varying subsets of one sequence: read attendance overtime, adjust for flexible shifts,
 * optionally reclassify the overtime type, split morning and evening minutes, apply the shift end
 * and any depend-on source, then prefer minutes stored by a completed signature.
 * SaveOverTimeFinalSignature validates, stamps and saves the signature, commits, then sends mail
 * and Firebase notifications and may sync the approved request to payroll. Configuration
 * parameters read through ConfigParametersRepo steer most branches, and failures surface as
 * CustomException or NotExistException with localized resource messages.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.AdministrativeRequests.Resource;
using Models.Workflow.Resource;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Collection;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods.Paging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// Repository calls made here go through the same IUnitOfWork instance that is handed to the
    /// OverTimeRequestAppService base constructor. SaveOverTimeFinalSignature is the only method in
    /// this class that calls Commit.
    /// </summary>
    public class OverTimeRequestFinalSignaturesAppService : OverTimeRequestAppService, IOverTimeRequestFinalSignaturesAppService
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// Keeps the same unit of work and mapper that it forwards to the base constructor, so this
        /// class's private fields and the base class refer to one instance of each.
        /// </summary>
        public OverTimeRequestFinalSignaturesAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        #region: Methods

        /// <summary>
        /// Maps the search DTO to the repository model and sets sorting by final-signature id,
        /// highest first. It projects each row into a grid DTO from the parent request's navigation
        /// data, pages it with searchDto.PagingRequest, then fills TotalHours per employee.
        /// </summary>
        public PagingResult<OverTimeRequestFinalSignatureGridDto> GetOverTimeRequestFinalSignaturesByUser(RequestSearchDto searchDto)
        {
            var search = _mapper.Map<RequestSearchModel>(searchDto);
            search.SetSortByCustomColumn("OverTimeRequestFinalSignatureId", DALTATO.ExtensionMethods.Paging.SortDirection.Desc);
            var result = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetOverTimeRequestFinalSignaturesByUser(search);
            // A null Closed, OvertimeEffectCode, TimeFrom, TimeTo or HoursCount on the request
            // becomes false, 0, a zero TimeSpan or 0, so the grid gets no nulls for those.
            // Employee names and status text take the Arabic column only when
            // AppConfiguration.CurrentLanguage is Arabic, and the English one otherwise.
            var overTimeRequestsFinalSignatures = result
            .Select(p => new OverTimeRequestFinalSignatureGridDto()
            {
                OverTimeRequestId = p.OverTimeRequestCodeNavigation.OverTimeRequestId,
                OverTimeRequestFinalSignatureId = p.OverTimeRequestFinalSignatureId,
                Approved = p.Approved,
                EmployeeId = p.OverTimeRequestCodeNavigation.EmployeeId,
                EmployeeCode = p.OverTimeRequestCodeNavigation.EmployeeId,
                FinalApproval = p.OverTimeRequestCodeNavigation.FinalApproval,
                EmployeeName = AppConfiguration.CurrentLanguage == Languages.Arabic ? p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.ArabicName:p.OverTimeRequestCodeNavigation.EmployeeCodeNavigation.Name,
                RecordAddDate = p.OverTimeRequestCodeNavigation.RecordAddDate,
                DepartmentApprovalName = AppConfiguration.CurrentLanguage == Languages.Arabic ? p.WfRequestStatus.RequestStatusName : p.WfRequestStatus.RequestStatusNameEn,
                SignatureComment = p.SignatureComment,
                DepartmentApproval = p.OverTimeRequestCodeNavigation.DepartmentApproval,
                Closed =p.OverTimeRequestCodeNavigation.Closed == null ? false: p.OverTimeRequestCodeNavigation.Closed,
                MainType = p.OverTimeRequestCodeNavigation.MainType,
                ActualMinutes = p.ActualMinutes,
                ActualMinutesEvening = p.ActualMinutesEvening,
                ActualMinutesMorning = p.ActualMinutesMorning,
                RequestDate = p.OverTimeRequestCodeNavigation.RequestDate,
                RequestDateTo = p.OverTimeRequestCodeNavigation.RequestDateTo,
                OvertimeEffectCode =p.OverTimeRequestCodeNavigation.OvertimeEffectCode == null ? 0 : p.OverTimeRequestCodeNavigation.OvertimeEffectCode,
                CostCenter = p.OverTimeRequestCodeNavigation.CostCenter,
                StepNumber = p.StepNumber ,
                TimeFrom = p.OverTimeRequestCodeNavigation.TimeFrom == null ? new TimeSpan() : p.OverTimeRequestCodeNavigation.TimeFrom,
                TimeTo = p.OverTimeRequestCodeNavigation.TimeTo == null ? new TimeSpan() : p.OverTimeRequestCodeNavigation.TimeTo,
                HoursCount = p.OverTimeRequestCodeNavigation.HoursCount == null ? 0 : p.OverTimeRequestCodeNavigation.HoursCount,
                RequestReason = p.OverTimeRequestCodeNavigation.RequestReason
            }).ToPagingResult(searchDto.PagingRequest);

            // TotalHours on each row is the sum of HoursCount (null as 0) over every row in Items
            // with the same EmployeeId, rounded to two decimals. Only rows in this result's Items
            // take part. Example: an employee with rows of 2 and 3.5 hours gets TotalHours 5.5 on
            // both rows.
            overTimeRequestsFinalSignatures.Items.ForEach(x =>
            {
                x.TotalHours = Math.Round(overTimeRequestsFinalSignatures.Items.ToList().Distinct().ToList().Where(v => v.EmployeeId == x.EmployeeId).Select(i => i.HoursCount.GetValueOrDefault()).Sum(), 2);
            });

            // A Count of zero or less throws NotExistException, so callers must treat an empty
            // search as an exception rather than as an empty grid.
            if (overTimeRequestsFinalSignatures.Count <= 0)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            return overTimeRequestsFinalSignatures;
        }
        /// <summary>
        /// Loads one final signature by id and maps it to a DTO, raising NotExistException when
        /// none is found. ValidateSaveSignature relies on this to reject saves against an unknown
        /// signature id.
        /// </summary>
        public OverTimeRequestFinalSignatureDto GetFinalSignatureById(long overTimeRequestFinalSignatureCode)
        {
            var overTimeRequestFinalSignature = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetFinalSignatureById(overTimeRequestFinalSignatureCode);
            if (overTimeRequestFinalSignature is null)
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);

            return _mapper.Map<OverTimeRequestFinalSignatureDto>(overTimeRequestFinalSignature);
        }

        /// <summary>
        /// Builds the detail view for an existing final signature. It loads the signature to find
        /// its request, loads the request details, computes attendance-based overtime, shift times
        /// and depend-on adjustments, and proposes actual minutes. Unlike PrepareOverTimeFinal, it
        /// does not adjust flexible shifts or reclassify the overtime type from attendance.
        /// </summary>
        public OverTimeFinalSigDetailsDto GetFinalSigWithDetails(long finalSigId)
        {
            var finalSignature = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetFinalSignatureById(finalSigId);
            var overTimeId = finalSignature.OverTimeRequestId;
            // Get Request And their related Data
            var request = _unitOfWork.OverTimeRequestRepo.GetDetails(overTimeId);
            var requestDto = _mapper.Map<OverTimeRequestDto>(request);
            var overTime = new OverTimeFinalSigDetailsDto
            {
                OverTimeRequest = requestDto,
                OverTimeDependOnName = GetOvertimeDependOnType(requestDto.DependOn)
            };
            // WFStartPeriodTransaction is converted with Convert.ToInt32 and passed to
            // GetEmployeeOverTimeMinutes. That call returns the attendance overtime window as
            // from/to strings, the total over minutes and the shift code for the request date.
            var startPeriodTransaction = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFStartPeriodTransaction));
            // These four values stay 0 unless the request's type is MorningAndEvening. The
            // attendance pair also stays 0 when either attendance string is empty, because
            // CalcOverTimeMorningAndEvening only assigns them when both are present.
            double attendanceOverMinutesEvening = 0;
            double attendanceOverMinutesMorning = 0;
            double overMinutesEvening = 0;
            double overMinutesMorning = 0;

            var employeeOverTime = _unitOfWork.EmployeeRepo.GetEmployeeOverTimeMinutes(requestDto.EmployeeId, requestDto.RequestDate, Convert.ToInt32(startPeriodTransaction));
            string overTimeTo = employeeOverTime.overTimeTo;
            string overTimeFrom = employeeOverTime.overTimeFrom;
            int shiftCode = employeeOverTime.ShiftCode;
            double overMinutes = employeeOverTime.overMinutes;
            // The morning/evening split uses the attendance window exactly as returned by the
            // repository. It must run before overTimeFrom is replaced by the shift end below, or
            // the attendance split would start at the shift end.
            if(requestDto.OvertimeTypeCode == (int)OvertimeTypes.MorningAndEvening)
            {
                CalcOverTimeMorningAndEvening(requestDto , ref attendanceOverMinutesEvening, ref attendanceOverMinutesMorning , out overMinutesEvening , out overMinutesMorning ,overTimeTo, overTimeFrom);                
            }
            // After the shift lookup, the attendance start shown on screen is the shift end time,
            // which is empty when the shift cannot be resolved. The shown end stays the attendance
            // end.
            GetShiftDetails(shiftCode, out string ShiftName, out string shiftFromTime, out string shiftToTime, employeeOverTime);
            overTimeFrom = shiftToTime;
            // A null OvertimeTypeCode is looked up as id 0, and the type name follows the current
            // language.
            overTime.OvertimeTypeName = AppConfiguration.CurrentLanguage == Languages.Arabic ? _unitOfWork.OverTimeTypeRepo.GetById(requestDto.OvertimeTypeCode ?? 0).Arabic_Name : _unitOfWork.OverTimeTypeRepo.GetById(requestDto.OvertimeTypeCode ?? 0).Name;
            overTime.ShiftName = ShiftName;
            overTime.ShiftFromTime = shiftFromTime;
            overTime.ShiftToTime = shiftToTime;
            overTime.OverTimeFromAttandance = overTimeFrom;
            overTime.OverTimeToAttandance = overTimeTo;
            overTime.OverMinutesEvening = overMinutesEvening;
            overTime.OverMinutesMorning = overMinutesMorning;
            overTime.AttandanceOverMinutesEvening = attendanceOverMinutesEvening;
            overTime.AttandanceOverMinutesMorning = attendanceOverMinutesMorning;
            

            string msgOverTimeDependOn = null;
            string dependOnTimeFrom = string.Empty;
            string dependOnTimeTo = string.Empty;
            // A non-zero DependOn lets CheckOverTimeDependOn replace the window and minutes with
            // vacation or permission times, or set a message when the source record is missing.
            // With DependOn 0 the attendance minutes stand.
            if (requestDto.DependOn != 0)
            {
                CheckOverTimeDependOn(requestDto, ref overTimeTo, ref overTimeFrom, ref overMinutes, ref msgOverTimeDependOn, ref dependOnTimeFrom, ref dependOnTimeTo , shiftToTime);
            }
            overTime.OverMinutes = overMinutes;
            overTime.MsgOverTimeDependOn = msgOverTimeDependOn;
            overTime.DependOnTimeFrom = dependOnTimeFrom;
            overTime.DependOnTimeTo = dependOnTimeTo;
            double? actualMinutes;
            // Each proposed half is the smaller of its attendance minutes and its request-time
            // minutes. Example: attendance evening 90 against request evening 60 gives 60.
            double? actualMinutesEvening = (attendanceOverMinutesEvening < overMinutesEvening ? attendanceOverMinutesEvening : overMinutesEvening);
            double? actualMinutesMorning = (attendanceOverMinutesMorning < overMinutesMorning ? attendanceOverMinutesMorning : overMinutesMorning);
            // Once any final signature on the request is completed, the stored ActualMinutes
            // fields of the signature being viewed replace the computed proposals instead of a
            // fresh calculation.
            if (_unitOfWork.OverTimeRequestFinalSignatureRepo.CheckHaveAnySignatureDone(overTimeId))
            {
                actualMinutes = finalSignature.ActualMinutes;
                actualMinutesEvening = finalSignature.ActualMinutesEvening;
                actualMinutesMorning = finalSignature.ActualMinutesMorning;
            }
            else
            {
                // Otherwise the proposed total is the smaller of attendance overtime and the
                // requested MinutesCount. Example: 150 attendance minutes against a 120-minute
                // request gives 120.
                actualMinutes = overMinutes < requestDto.MinutesCount ? overMinutes : requestDto.MinutesCount;
            }
            var signature = new OverTimeRequestFinalSignatureDto
            {
                OverTimeRequestFinalSignatureId = finalSigId,
                OverTimeRequestId = overTimeId,
                ActualMinutes = actualMinutes,
                ActualMinutesMorning = actualMinutesMorning,
                ActualMinutesEvening = actualMinutesEvening
            };

            overTime.OverTimeRequestFinalSignature = signature;
            return overTime;
        }
        /// <summary>
        /// Splits an overtime window into evening and morning minutes twice. The first pass uses
        /// the request's own TimeFrom/TimeTo and writes the out parameters. The second pass runs
        /// only when both attendance strings are non-empty and writes the ref parameters; otherwise
        /// those are left as passed in. GetTimeMorning returns the morning span and gives the
        /// evening span through its out argument. The MorningEnd overtime type row supplies the
        /// boundary times for the next-day and night adjustments. All results are rounded to whole
        /// minutes.
        /// </summary>
        private void CalcOverTimeMorningAndEvening(OverTimeRequestDto overTimeRequest , ref double attendanceOverMinutesEvening ,ref  double attendanceOverMinutesMorning ,out double overMinutesEvening, out double overMinutesMorning, string overTimeTo , string overTimeFrom)
        {
            TimeSpan? timeMoning;
            var morningTimes = _unitOfWork.OverTimeTypeRepo.GetTimeMorning(overTimeRequest.TimeFrom, overTimeRequest.TimeTo , out timeMoning);
            bool isMorning = _unitOfWork.OverTimeTypeRepo.CheckFromAndToTimeMorning(overTimeRequest.TimeFrom, overTimeRequest.TimeTo);
            bool isEvening = _unitOfWork.OverTimeTypeRepo.CheckFromAndToTimeEvening(overTimeRequest.TimeFrom, overTimeRequest.TimeTo , out bool isNightTime);
            var morningEnd = _unitOfWork.OverTimeTypeRepo.GetById((int)OvertimeTypes.MorningEnd);
            // For a next-day request whose times count as morning, the part of the window after
            // the MorningEnd row's FromTime is added to the morning span. Example: a 60-minute
            // morning span, TimeTo 07:00 and FromTime 05:00 give 60 + 120 = 180 minutes. If either
            // operand is null the morning span becomes null and counts as 0.
            if (overTimeRequest.IsNextDay && isMorning)
            {
                var comparintTime = morningEnd.FromTime;
                var morningTime = overTimeRequest.TimeTo - comparintTime;
                if (morningTimes.HasValue && morningTime.HasValue)
                    morningTimes = morningTimes.Value + morningTime.Value;
                else
                    morningTimes = null;
            }
            else if(isNightTime && isEvening)
            {
                // For a night-time evening window, the morning span is replaced outright by the
                // length of the MorningEnd row, ToTime minus FromTime. A null on either end makes
                // it null, so it counts as 0 minutes.
                var eveningEndTime = morningEnd.ToTime;
                var eveningStartTime = morningEnd.FromTime;
                TimeSpan? time;
                if (eveningEndTime.HasValue && eveningStartTime.HasValue)
                    time = eveningEndTime.Value - eveningStartTime.Value;
                else
                    time = null;
                morningTimes = time;
            }
            double eveningMinutes = 0;
            double morningMinutes = 0;
            // Evening minutes come from the out value of GetTimeMorning, not from morningTimes,
            // and a null span yields 0. Math.Round rounds halves to even, so 90.5 minutes becomes
            // 90.
            if (timeMoning.HasValue)
            {
                eveningMinutes = Math.Round(timeMoning.Value.TotalMinutes);
            }
            overMinutesEvening = eveningMinutes;
            if (morningTimes.HasValue)
            {
                morningMinutes = Math.Round(morningTimes.Value.TotalMinutes);
            }
            overMinutesMorning = morningMinutes;
            // The attendance split repeats the same rules on the attendance strings.
            // TimeSpan.Parse throws on text it cannot read, so callers must pass empty strings or
            // valid times. When either string is empty, the ref values keep what the caller
            // passed, which is 0 at every call site in this class.
            if (!string.IsNullOrEmpty(overTimeFrom) && !string.IsNullOrEmpty(overTimeTo))
            {
                TimeSpan? timeMoningAttandance;
                var morningTimesAttandance = _unitOfWork.OverTimeTypeRepo.GetTimeMorning(TimeSpan.Parse(overTimeFrom), TimeSpan.Parse(overTimeTo) , out timeMoningAttandance);
                bool isMorningAttandance = _unitOfWork.OverTimeTypeRepo.CheckFromAndToTimeMorning(TimeSpan.Parse(overTimeFrom), TimeSpan.Parse(overTimeTo));
                bool isEveningAttandance = _unitOfWork.OverTimeTypeRepo.CheckFromAndToTimeEvening(TimeSpan.Parse(overTimeFrom), TimeSpan.Parse(overTimeTo) , out bool isNightTimeAttandance);
                if (overTimeRequest.IsNextDay && isMorningAttandance)
                {
                    var comparintTime = morningEnd.FromTime;
                    var morningTime = TimeSpan.Parse(overTimeTo) - comparintTime;
                    if (morningTimesAttandance.HasValue && morningTime.HasValue)
                        morningTimesAttandance = morningTimesAttandance.Value + morningTime.Value;
                    else
                        morningTimesAttandance = null;
                }
                else if (isNightTimeAttandance && isEveningAttandance)
                {
                    var eveningEndTime = morningEnd.ToTime;
                    var eveningStartTime = morningEnd.FromTime;
                    TimeSpan? time;
                    if (eveningEndTime.HasValue && eveningStartTime.HasValue)
                        time = eveningEndTime.Value - eveningStartTime.Value;
                    else
                        time = null;
                    morningTimesAttandance = time;
                }

                // GetValueOrDefault turns a null span into zero minutes here, giving the same 0
                // that the explicit HasValue tests give in the request split.
                attendanceOverMinutesEvening = Math.Round(timeMoningAttandance.GetValueOrDefault().TotalMinutes);
                attendanceOverMinutesMorning = Math.Round(morningTimesAttandance.GetValueOrDefault().TotalMinutes);
            }
        }

        /// <summary>
        /// Replaces the overtime window and minutes with those of a linked source when DependOn is
        /// 1 or 2; any other value changes nothing. Value 1 looks up a vacation by time covering
        /// the request dates, and value 2 uses the request's PermissionRequestId. A missing source
        /// only sets msgOverTimeDependOn and leaves the window and minutes unchanged, so the caller
        /// shows the message next to the earlier figures.
        /// </summary>
        private void CheckOverTimeDependOn(OverTimeRequestDto overTimeRequest, ref string overTimeTo, ref string overTimeFrom, ref double overMinutes, ref string msgOverTimeDependOn, ref string dependOnTimeFrom, ref string dependOnTimeTo , string shiftToTimeStr)
        {
            if (overTimeRequest.DependOn == 1)
            {
                // A null RequestDateTo is passed as DateTime.MinValue. A found vacation supplies
                // the window and minutes as TimeTo minus TimeFrom, with null times as 0. The
                // dependOn display strings are not set in this branch.
                var vacationRequest = _unitOfWork.CombinedVacationRequestRepo.CheckIfEmpHaveVacationByTime(overTimeRequest.EmployeeId, overTimeRequest.RequestDate, overTimeRequest.RequestDateTo.GetValueOrDefault());
                if (vacationRequest is null)
                    msgOverTimeDependOn = OverTimeRequestRes.MsgEmpDontHaveVacationByTime;
                else
                {
                    overTimeFrom = vacationRequest.TimeFrom.ToString();
                    overTimeTo = vacationRequest.TimeTo.ToString();
                    overMinutes = vacationRequest.TimeTo.GetValueOrDefault().TotalMinutes - vacationRequest.TimeFrom.GetValueOrDefault().TotalMinutes;
                }
            }
            else if (overTimeRequest.DependOn == 2)
            {
                if (overTimeRequest.PermissionRequestId is null)
                    msgOverTimeDependOn = OverTimeRequestRes.MsgEmpDontHavePermissionsRequest;
                else
                {
                    // For a permission, the display strings always show the permission's own
                    // times. The overtime window is first cleared to empty with 0 minutes and is
                    // only refilled by one of the two cases below.
                    var permission = _unitOfWork.PermissionRequestRepo.GetById(overTimeRequest.PermissionRequestId ?? 0);
                    dependOnTimeFrom = permission.TimeFrom.ToString();
                    dependOnTimeTo = permission.TimeTo.ToString();
                    overTimeFrom = string.Empty;
                    overTimeTo = string.Empty;
                    overMinutes = 0;
                    // shiftToTime stays zero when the shift end string is empty or does not parse.
                    // If the shift ends strictly inside the permission, only the part after the
                    // shift end counts: shift end 16:00 and permission 15:00 to 18:00 give 16:00
                    // to 18:00 and 120 minutes. Otherwise a permission starting at or after the
                    // shift end counts in full, and one starting before it counts as nothing. With
                    // a zero shift end every permission counts in full.
                    TimeSpan shiftToTime = default(TimeSpan);
                    //if permission last time morethan shiftto time
                    if (!string.IsNullOrEmpty(shiftToTimeStr) && TimeSpan.TryParse(shiftToTimeStr, out shiftToTime) && shiftToTime > permission.TimeFrom && shiftToTime < permission.TimeTo)
                    {
                        overTimeFrom = shiftToTime.ToString();
                        overTimeTo = permission.TimeTo.ToString();
                        overMinutes = permission.TimeTo.TotalMinutes - shiftToTime.TotalMinutes;
                    }
                    else
                    {
                        if (permission.TimeFrom >= shiftToTime)
                        {
                            overTimeFrom = permission.TimeFrom.ToString();
                            overTimeTo = permission.TimeTo.ToString();
                            overMinutes = permission.TimeTo.TotalMinutes - permission.TimeFrom.TotalMinutes;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the shift name and start/end strings for a shift code; a code of 0 or less
        /// leaves all three empty. Shift time type 1 takes the stored start and end. Type 2 starts
        /// at the employee's actual check-in AcTimeIn and ends WorkingHours later. Any exception
        /// during lookup or parsing clears only the two times, so a name already read is kept.
        /// </summary>
        private void GetShiftDetails(int ShiftCode, out string ShiftName, out string shiftFromTime, out string shiftToTime, EmployeeOverTimeAttandace employeeOverTime)
        {
            ShiftName = string.Empty;
            shiftFromTime = string.Empty;
            shiftToTime = string.Empty;
            if (ShiftCode > 0)
            {
                try
                {
                    var shiftType = _unitOfWork.WfCommenRepo.GetShiftsType(ShiftCode);
                    ShiftName = AppConfiguration.CurrentLanguage == Languages.Arabic ? shiftType.Arabic_Name : shiftType.Name;
                    if (shiftType.ShiftTimeTypeCode == 1)
                    {
                        shiftFromTime = shiftType.ShiftTimeFrom;
                        shiftToTime = shiftType.ShiftTimeTo;
                    }
                    else if (shiftType.ShiftTimeTypeCode == 2)
                    {
                        // Example: AcTimeIn 07:30 and WorkingHours 8.5 give 510 minutes and an end
                        // of 16:00:00. A null WorkingHours gives an end equal to the start.
                        // Without a check-in time both strings stay empty.
                        if (!string.IsNullOrEmpty(employeeOverTime.AcTimeIn))
                        {
                            shiftFromTime = employeeOverTime.AcTimeIn;
                            //add total hours
                            var trueFrom = employeeOverTime.AcTimeIn.Split(':');
                            TimeSpan shiftFrom = new TimeSpan(Convert.ToInt32(trueFrom[0]), Convert.ToInt32(trueFrom[1]), 0);
                            shiftToTime = (shiftFrom.Add(new TimeSpan(0, (int)((shiftType.WorkingHours ?? 0) * 60), 0))).ToString();
                        }                        
                    }
                }
                catch (Exception)
                {
                    shiftFromTime = "";
                    shiftToTime = "";
                }
            }            
        }

        /// <summary>
        /// Saves one signer's final decision, and the order of steps matters. Minutes are
        /// recomputed first (unless Approved is 2), so validation sees the values that will be
        /// stored. Validation then throws before the save calls. For any Approved value other than
        /// 2, the request's cost centre (and in attendance-only mode its times and cost) is updated
        /// before the signature is mapped and saved. Commit follows, and only then do notifications
        /// and payroll sync run.
        /// </summary>
        public int SaveOverTimeFinalSignature(OverTimeRequestFinalSignatureDto dto)
        {
            if (dto.Approved != 2)
            {
                SetPropAndValidateWhenSaveFromIndex(dto);
            }

            ValidateSaveSignature(dto);
            // SignatureTime is the 24-hour HH:mm:ss clock part of SignatureDate, and
            // SignatureDateHijri is its Hijri equivalent. A null SignatureDate is treated as
            // DateTime.MinValue, giving 00:00:00. Turn is set to 1, the value
            // ValidateSaveSignature rejects as an action already taken, so once stored a second
            // save of the same signature fails.
            dto.SignatureTime = dto.SignatureDate.GetValueOrDefault().ToString("HH:mm:ss");
            dto.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dto.SignatureDate.GetValueOrDefault());
            dto.Turn = 1;
            if (dto.Approved != 2)
            {
                UpdateRequestCostCenterBeforSaveSignature(dto);
            }
            var requestFinalSignature = _mapper.Map<OverTimeRequestFinalSignature>(dto);
            // SaveOverTimeFinalSignatures returns a user code and reports the saved signature id
            // through currentSigId. Below, a positive user code sets the Firebase RequestStatus to
            // Pending and triggers a sending mail template. A currentSigId above 0 is needed to
            // look up the step number.
            var userCode = _unitOfWork.OverTimeRequestFinalSignatureRepo.SaveOverTimeFinalSignatures(requestFinalSignature, out long currentSigId);
            _unitOfWork.Commit();
            // The request is read again after Commit, so the mail, Firebase and payroll steps work
            // from the request as it stands after the save, including its FinalApproval.
            var overTimeRequest = _unitOfWork.OverTimeRequestRepo.GetById(dto.OverTimeRequestId);
            var overTimeRequestDto = _mapper.Map<OverTimeRequestDto>(overTimeRequest);
            // Mail and Firebase are both skipped when SendMailData.IsSendMail is false, while
            // payroll sync still runs.
            if (SendMailData.IsSendMail)
            {
                var usersNotifAfterTrackAllTypes = SendMail(dto, userCode, overTimeRequestDto);
                var SignatureStepNumber = 0;
                if (currentSigId > 0)
                {
                    SignatureStepNumber = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetSignatureStepNumber(currentSigId);
                }
                // NotificationTemplateCode is chosen from the signer's Approved value.
                // SendFirebaseNotification may replace it when the request's FinalApproval has
                // been decided.
                var firebaseNotification = new FirebaseNotificationCommenDto()
                {
                    RequestType = (byte)RequestTypes.OvertimeFinal,
                    NextUserId = userCode,
                    AddBy = overTimeRequest.RecordAddBy,
                    EmployeeCode = overTimeRequest.EmployeeId,
                    RequestDate = overTimeRequest.RequestDate,
                    CurrentUserCode = dto.UserId,
                    UsersNotifAfterTrack = usersNotifAfterTrackAllTypes,
                    NotificationTemplateCode = GetNotificationTemplateForRequest(dto.Approved),
                    FirebaseRequestDataDto = new FirebaseRequestDataDto()
                    {
                        RequestId = dto.OverTimeRequestId,
                        SignatureId = currentSigId,
                        StepNumber = SignatureStepNumber,
                        RequestStatus = userCode > 0 ? (byte)RequestStatuses.Pending : dto.Approved,
                        RequestType = (byte)RequestTypes.OvertimeFinal
                    }
                };
                SendFirebaseNotification(overTimeRequestDto, firebaseNotification);
            }
            SyncOverTimeRequestWithPayRoll(overTimeRequestDto);
            return userCode;
        }

        /// <summary>
        /// Pushes the request to payroll only when three conditions hold together:
        /// ReadTimeAttandancePayRoll is true, the request's FinalApproval is Approved, and
        /// WFOverTimeFinalRequired is true. The payload carries the main type, the request id and
        /// the OvertimeFinal request type.
        /// </summary>
        private void SyncOverTimeRequestWithPayRoll(OverTimeRequestDto overTimeRequestDto)
        {
            var readTimeAttandancePayRoll = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.ReadTimeAttandancePayRoll)));
            var wfOvertimeFinalRequired = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFOverTimeFinalRequired)));
            if (readTimeAttandancePayRoll && overTimeRequestDto.FinalApproval == (byte?)FinalApprovals.Approved && wfOvertimeFinalRequired)
            {
                var req = new RequestsSignatureModel()
                {
                    MainType = (int)overTimeRequestDto.MainType,
                    RequestCode = overTimeRequestDto.OverTimeRequestId,
                    RequestTypeCode = (int)RequestTypes.OvertimeFinal,
                };
                SyncWithPayRollRepo(req);
            }
        }

        /// <summary>
        /// Writes signer-edited request fields back before the signature is saved. A sparse
        /// OverTimeRequestDto carries the id, cost centre, effect code and balance days. When
        /// WFOvertimeFinalFromTimeAttandanceOnly is on, it also carries new times, type, minutes,
        /// hours and cost derived from the attendance strings on the signature DTO. The repository
        /// is told which of the two modes applies.
        /// </summary>
        private void UpdateRequestCostCenterBeforSaveSignature(OverTimeRequestFinalSignatureDto dto)
        {
            var overTimeRequestDto = new OverTimeRequestDto();
            overTimeRequestDto.OverTimeRequestId = dto.OverTimeRequestId;
            overTimeRequestDto.CostCenter = dto.CostCenter;
            overTimeRequestDto.OvertimeEffectCode = dto.OvertimeEffectCode;
            overTimeRequestDto.BalanceDaysCount = dto.BalanceDaysCount;

            var overTimeFromTimeAndToTimeAttandanceOnly = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFOvertimeFinalFromTimeAttandanceOnly)));
            var overtimeRequest = _unitOfWork.OverTimeRequestRepo.GetById(dto.OverTimeRequestId);
            if (overTimeFromTimeAndToTimeAttandanceOnly)
            {
                // OverTimeFromAttandance and OverTimeToAttandance must contain hours and minutes
                // separated by a colon; only those two parts are used, so seconds are dropped, and
                // a value without a colon throws. They come from the signature DTO that
                // PrepareOverTimeFinal builds, or are filled by
                // SetPropAndValidateWhenSaveFromIndex.
                string[] trueFrom = dto.OverTimeFromAttandance.Split(':');
                overTimeRequestDto.TimeFrom = new TimeSpan(Convert.ToInt32(trueFrom[0]), Convert.ToInt32(trueFrom[1]), 0);
                string[] trueTo = dto.OverTimeToAttandance.Split(':');
                overTimeRequestDto.TimeTo = new TimeSpan(Convert.ToInt32(trueTo[0]), Convert.ToInt32(trueTo[1]), 0);

                overTimeRequestDto.OvertimeTypeCode = dto.OvertimeTypeCode;
                overTimeRequestDto.UpdatedFromFinal = true;
                // Example: 17:00 to 19:30 gives MinutesCount 1140 - 1020 = 150. With factor 1.5,
                // MinutesCountAfterFactor is 225. HoursCount is Math.Round(2.5), which rounds to
                // even and gives 2, so HoursCountAfterFactor is 3.
                overTimeRequestDto.MinutesCount = Math.Round(overTimeRequestDto.TimeTo.TotalMinutes) - Math.Round(overTimeRequestDto.TimeFrom.TotalMinutes);
                overTimeRequestDto.DepartmentApproval = dto.Approved;
                var overTimeType = _unitOfWork.OverTimeTypeRepo.GetById(dto.OvertimeTypeCode);
                double factor = overTimeType.Factor;
                // The balance factor replaces the type's normal factor only for Balance effect,
                // and only when it is set and positive.
                if (overTimeRequestDto.OvertimeEffectCode == (int)DAL.Workflow.OvertimeEffect.Balance && overTimeType.BalanceFactor != null && overTimeType.BalanceFactor > 0)
                {
                    factor = overTimeType.BalanceFactor ?? 0;
                }
                overTimeRequestDto.MinutesCountAfterFactor = overTimeRequestDto.MinutesCount * factor;
                overTimeRequestDto.HoursCount = Math.Round(overTimeRequestDto.MinutesCount / 60);
                overTimeRequestDto.HoursCountAfterFactor = overTimeRequestDto.HoursCount * factor;
                // Hourly cost is basic salary divided by WFMonthelyWorkingDays and then by
                // WFDailyWorkingHours, with a missing basic-salary band counted as 0. Example:
                // 6000 / 30 / 8 = 25 per hour, so 3 factored hours cost 75, rounded to two
                // decimals.
                var basicSalery = _unitOfWork.EmployeeRepo.GetEmployeeSalaryDetails(overtimeRequest.EmployeeId, AppConfiguration.CurrentLanguage).Where(p => p.BandCode == (int)Bands.BasicSalary).Select(p => p.Amount).FirstOrDefault();
                var workingMonthDays = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFMonthelyWorkingDays)));
                var workingDailyMonths = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFDailyWorkingHours)));
                var monthHourCost = (basicSalery ?? 0) / workingMonthDays / workingDailyMonths;
                overTimeRequestDto.Cost = Math.Round((double)(overTimeRequestDto.HoursCountAfterFactor * monthHourCost), 2);
            }
            // Outside attendance-only mode the update is skipped when neither cost centre nor
            // effect code changed. In attendance-only mode it always runs, because the times and
            // cost were recalculated.
            if (!overTimeFromTimeAndToTimeAttandanceOnly && overtimeRequest.CostCenter == dto.CostCenter && overtimeRequest.OvertimeEffectCode == dto.OvertimeEffectCode)
                return;
            _unitOfWork.OverTimeRequestFinalSignatureRepo.UpdateCostCenterInRequest(_mapper.Map<OverTimeRequest>(overTimeRequestDto) , overTimeFromTimeAndToTimeAttandanceOnly);
        }

        /// <summary>
        /// Fills the actual-minutes fields of a signature DTO on the save path, but only when
        /// FromSaveIndex is set. If no final signature on the request is completed yet, it
        /// recomputes them from attendance with the same steps as PrepareOverTimeFinal, but throws
        /// CustomException where PrepareOverTimeFinal only records an error. Otherwise it copies
        /// the completed signature's stored minutes. The configuration values are read up front
        /// even when FromSaveIndex is false.
        /// </summary>
        private void SetPropAndValidateWhenSaveFromIndex(OverTimeRequestFinalSignatureDto dto)
        {
            var startPeriodTransaction = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFStartPeriodTransaction));
            var calculateOvertimeBeforeShift = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WfCalculateOvertimeBeforeShift)));
            var overTimeDontMoreThanMaxOverTime = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFOvertimeFinalDontExceedMaxOverTime)));
            var maxOverTimesCountHour = Convert.ToDouble(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFMaxOverTimeHoursCount)));
            var methodOFCalculateOvertime = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFMethodOFCalculateOvertime)));
            if (dto.FromSaveIndex)
            {
                var _haveAnySignatureDone = _unitOfWork.OverTimeRequestFinalSignatureRepo.CheckHaveAnySignatureDone(dto.OverTimeRequestId);
                var overTimeRequest = _unitOfWork.OverTimeRequestRepo.GetById(dto.OverTimeRequestId);
                if (!_haveAnySignatureDone)
                {
                    var overTimeFromTimeAndToTimeAttandanceOnly = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFOvertimeFinalFromTimeAttandanceOnly)));
                    double attendanceOverMinutesEvening = 0;
                    double attendanceOverMinutesMorning = 0;
                    double overMinutesEvening = 0;
                    double overMinutesMorning = 0;
                    var RequestDate = overTimeRequest.RequestDate;
                    var employeeOverTime = _unitOfWork.EmployeeRepo.GetEmployeeOverTimeMinutes(overTimeRequest.EmployeeId, RequestDate, Convert.ToInt32(startPeriodTransaction));
                    string overTimeTo = employeeOverTime.overTimeTo;
                    string overTimeFrom = employeeOverTime.overTimeFrom;
                    int shiftCode = employeeOverTime.ShiftCode;
                    double overMinutes = employeeOverTime.overMinutes;
                    // For a flexible shift, the overtime start is moved back from the attendance
                    // end by the hours worked beyond the shift's working hours. Example:
                    // WorkMinutes 600 (10 hours), ShiftWorkingHours 8 and an end of 19:00 give
                    // 17:00:00; the split and rebuild keep only hours and minutes. When fewer
                    // hours were worked than the shift requires, the save is rejected with the
                    // attendance-not-valid message for that day.
                    if (employeeOverTime.ShifFlexible)
                    {
                        double WorkHour = employeeOverTime.WorkMinutes / 60;
                        var trueTo = overTimeTo.Split(':');
                        TimeSpan overTimeToTime = new TimeSpan(Convert.ToInt32(trueTo[0]), Convert.ToInt32(trueTo[1]), 0);
                        var WorkHours = WorkHour - employeeOverTime.ShiftWorkingHours;
                        overTimeFrom = overTimeToTime.Add(TimeSpan.FromHours(-WorkHours)).ToString();
                        var trueFromTo = overTimeFrom.Split(':');
                        overTimeToTime = new TimeSpan(Convert.ToInt32(trueFromTo[0]), Convert.ToInt32(trueFromTo[1]), 0);
                        overTimeFrom = overTimeToTime.ToString();
                        if (employeeOverTime.ShiftWorkingHours > WorkHour)
                        {
                            throw new CustomException(string.Format(OverTimeRequestRes.MsgForEmployee, overTimeRequest.EmployeeId) + ValidationMessageRes.MsgOvertimeAttandanceNotVaild + " " + overTimeRequest.RequestDate.ToString("yyyy-MM-dd")); //Employee :{0} Data attendance not valid For Day: {1}
                        }
                    }
                    // In attendance-only mode, a missing attendance start or end stops the save
                    // here.
                    if (overTimeFromTimeAndToTimeAttandanceOnly)
                    {
                        if (string.IsNullOrEmpty(overTimeFrom) || string.IsNullOrEmpty(overTimeTo))
                        {
                            throw new CustomException(OverTimeRequestRes.MsgOvertimeFinalFromTimeAttandanceNotVaild);
                        }
                    }

                    // When WfCalculateOvertimeBeforeShift is on and the request ends at or before
                    // the shift start, overtime becomes the time from actual check-in to the shift
                    // start. Example: check-in 06:30 and shift start 08:00 give a 06:30 to 08:00
                    // window and 90 minutes.
                    if (employeeOverTime.ShiftTimeFrom != null)
                    {
                        var trueFrom = employeeOverTime.ShiftTimeFrom.Split(':');
                        TimeSpan shiftFrom = new TimeSpan(Convert.ToInt32(trueFrom[0]), Convert.ToInt32(trueFrom[1]), 0);
                        if (calculateOvertimeBeforeShift && overTimeRequest.TimeTo <= shiftFrom)
                        {
                            overTimeFrom = employeeOverTime.AcTimeIn;
                            var trueAcTimeIn = overTimeFrom.Split(':');
                            TimeSpan AcTimeIn = new TimeSpan(Convert.ToInt32(trueAcTimeIn[0]), Convert.ToInt32(trueAcTimeIn[1]), 0);
                            overTimeTo = employeeOverTime.ShiftTimeFrom;
                            var timeTo = new TimeSpan(Convert.ToInt32(trueFrom[0]), Convert.ToInt32(trueFrom[1]), 0) - AcTimeIn;
                            overMinutes = timeTo.TotalMinutes;
                        }
                    }
                    // In attendance-only mode, the overtime type is reclassified from the
                    // attendance window through GetOverTimeFactor. The type and window are copied
                    // into the DTO, where UpdateRequestCostCenterBeforSaveSignature later reads
                    // them. The new type is set on the loaded request before it is mapped, so the
                    // split check below sees it.
                    if (overTimeFromTimeAndToTimeAttandanceOnly && !string.IsNullOrEmpty(overTimeFrom) && !string.IsNullOrEmpty(overTimeTo))
                    {
                        var trueFrom = overTimeFrom.Split(':');
                        TimeSpan timeFrom = new TimeSpan(Convert.ToInt32(trueFrom[0]), Convert.ToInt32(trueFrom[1]), 0);
                        var trueTo = overTimeTo.Split(':');
                        TimeSpan timeTo = new TimeSpan(Convert.ToInt32(trueTo[0]), Convert.ToInt32(trueTo[1]), 0);
                        var _overTimeType = GetOverTimeFactor(
                            overTimeRequest.EmployeeId,
                            overTimeRequest.RequestDate, timeFrom, timeTo, false, methodOFCalculateOvertime);
                        overTimeRequest.OvertimeTypeCode = _overTimeType.OvertimeTypeCode;
                        dto.OvertimeTypeCode = overTimeRequest.OvertimeTypeCode.GetValueOrDefault();
                        dto.OverTimeFromAttandance = overTimeFrom;
                        dto.OverTimeToAttandance = overTimeTo;
                    }
                    var overTimeRequestDto = _mapper.Map<OverTimeRequestDto>(overTimeRequest);
                    // For MorningAndEvening the method returns after setting the morning and
                    // evening minutes, leaving ActualMinutes as the caller sent it. With the
                    // max-overtime cap and attendance-only mode both on, the attendance split is
                    // trimmed to the cap first. Attendance-only mode then takes the attendance
                    // split as is; otherwise each half is the smaller of its attendance and
                    // request minutes.
                    if (overTimeRequest.OvertimeTypeCode == (int)OvertimeTypes.MorningAndEvening)
                    {
                        CalcOverTimeMorningAndEvening(overTimeRequestDto, ref attendanceOverMinutesEvening, ref attendanceOverMinutesMorning, out overMinutesEvening, out overMinutesMorning, overTimeTo, overTimeFrom);
                        if (overTimeDontMoreThanMaxOverTime && overTimeFromTimeAndToTimeAttandanceOnly)
                        {
                            RecalcaOverTimeMinuteEveningAndMoriningDependOnMaxOverTime(maxOverTimesCountHour, overTimeFrom, overTimeRequestDto, ref attendanceOverMinutesEvening, ref attendanceOverMinutesMorning);
                        }
                        double? attendanceOverMinutesEveningFinal = overTimeFromTimeAndToTimeAttandanceOnly || attendanceOverMinutesEvening < overMinutesEvening ? attendanceOverMinutesEvening : overMinutesEvening;
                        double? attendanceOverMinutesMorningFinal = overTimeFromTimeAndToTimeAttandanceOnly || attendanceOverMinutesMorning < overMinutesMorning ? attendanceOverMinutesMorning : overMinutesMorning;
                        dto.ActualMinutesMorning = attendanceOverMinutesMorningFinal;
                        dto.ActualMinutesEvening = attendanceOverMinutesEveningFinal;
                        return;
                    }

                    string msgOverTimeDependOn = null;
                    string shiftName = string.Empty;
                    string shiftFromTime = string.Empty;
                    string shiftToTime = string.Empty;
                    string dependOnTimeFrom = string.Empty;
                    string dependOnTimeTo = string.Empty;
                    // For other types, the window start becomes the shift end and a depend-on
                    // source may replace the window. ActualMinutes is then the attendance overtime
                    // in attendance-only mode, or the smaller of it and the requested MinutesCount
                    // otherwise. Example: 150 against 120 gives 150 in attendance-only mode and
                    // 120 otherwise.
                    GetShiftDetails(shiftCode, out shiftName, out shiftFromTime, out shiftToTime, employeeOverTime);
                    overTimeFrom = shiftToTime;
                    if (overTimeRequestDto.DependOn != 0)
                    {
                        CheckOverTimeDependOn(overTimeRequestDto, ref overTimeTo, ref overTimeFrom, ref overMinutes, ref msgOverTimeDependOn, ref dependOnTimeFrom, ref dependOnTimeTo , shiftToTime);
                    }
                    dto.ActualMinutes = overTimeFromTimeAndToTimeAttandanceOnly || overMinutes < overTimeRequest.MinutesCount ? overMinutes : overTimeRequest.MinutesCount;
                    return;
                }
                else if (_haveAnySignatureDone)
                {
                    // The completed signature is found through GetSignatureCodeDone, not through
                    // the signature being saved. Its three stored minute values overwrite the
                    // DTO's.
                    var signatureCode = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetSignatureCodeDone(overTimeRequest.OverTimeRequestId);
                    var signature = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetFinalSignatureById(signatureCode);
                    dto.ActualMinutes = signature.ActualMinutes;
                    dto.ActualMinutesEvening = signature.ActualMinutesEvening;
                    dto.ActualMinutesMorning = signature.ActualMinutesMorning;
                }
            }
        }

        /// <summary>
        /// Maps the signer's decision to a notification template. Approved and Refused each have
        /// their own template, and every other value falls back to the accepted-and-action-taken
        /// template.
        /// </summary>
        private int GetNotificationTemplateForRequest(byte Approved)
        {
            if ((int)FinalApprovals.Approved == Approved)
                return (int)NotificationTemplates.OvertimeFinalApproved;
            if ((int)FinalApprovals.Refused == Approved)
                return (int)NotificationTemplates.OvertimeFinalRefused;
            return (int)NotificationTemplates.OvertimeFinalAcceptedAndTakenSignatureAction;
        }

        /// <summary>
        /// Runs the save-time checks in this order: closing period for the request date,
        /// after-track mail recipients, comment rules (only when FromSaveIndex), the signature's
        /// turn and owner, and finally the hour limits. A missing signature id raises
        /// NotExistException through GetFinalSignatureById; the checks here raise CustomException.
        /// </summary>
        private void ValidateSaveSignature(OverTimeRequestFinalSignatureDto dto)
        {
            var overtimeRequest = _unitOfWork.OverTimeRequestRepo.GetById(dto.OverTimeRequestId);

            ValidateClosingRequest((int)RequestTypes.Overtime, overtimeRequest.RequestDate, dto.UserId);

            CheckSendEmailAfterTrackToUserType(dto);

            if (dto.FromSaveIndex)
            {
                // A refusal or approval without a comment is rejected only when the OvertimeFinal
                // request type makes that comment mandatory. RefusedCanBeViewed always needs a
                // comment.
                if (dto.Approved == (byte)DepartmentApproval.Refused)
                {
                    if (string.IsNullOrEmpty(dto.SignatureComment))
                    {
                        if (_unitOfWork.WfCommenRepo.CheckSignatureRefusedComentMandatory((int)RequestTypes.OvertimeFinal))
                        {
                            throw new CustomException(WorkflowCommonRes.MsgSignatureRefusedComentMandatory);
                        }
                    }
                }
                else if (dto.Approved == (byte)DepartmentApproval.Approved)
                {
                    if (string.IsNullOrEmpty(dto.SignatureComment))
                    {
                        if (_unitOfWork.WfCommenRepo.CheckSignatureApprovedComentMandatory((int)RequestTypes.OvertimeFinal))
                        {
                            throw new CustomException(WorkflowCommonRes.MsgSignatureApprovedComentMandatory);
                        }
                    }
                }
                else if (dto.Approved == (byte)DepartmentApproval.RefusedCanBeViewed)
                {
                    if (string.IsNullOrEmpty(dto.SignatureComment)) throw new CustomException(WorkflowCommonRes.SignatureCommentInverseRequired);
                }
            }

            // A null signature id is looked up as 0. Turn 1 and Turn 2 are rejected with the
            // action-taken and not-your-turn messages, and the stored signature's UserId must
            // equal the saving user's.
            var currentSignature = GetFinalSignatureById(dto.OverTimeRequestFinalSignatureId.GetValueOrDefault());
            if (currentSignature.Turn == 1) throw new CustomException(WorkflowCommonRes.SignatureActionTaken);
            if (currentSignature.Turn == 2) throw new CustomException(WorkflowCommonRes.SignatureNotPendingYourTurn);
            if (currentSignature.UserId != dto.UserId) throw new CustomException(WorkflowCommonRes.SignatureNotPendingInThisUser);

            //overTime confing param
            var overtimeMinHourCount = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFMinOverTimeHoursCount)));
            var overtimeMaxHourCount = Convert.ToDouble(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFMaxOverTimeHoursCount)));
            var overtimeHourCountToCount = Convert.ToDouble(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFOverTimeNumberShiftHours)));
            
            // Actual minutes are ActualMinutes when set, otherwise morning plus evening; if either
            // half is null the sum is null and counts as 0. Example: 90 + 45 = 135 minutes, which
            // is 2.25 hours. Unless the decision is Refused, hours must lie between
            // WFMinOverTimeHoursCount (read as an integer) and WFMaxOverTimeHoursCount. For
            // Balance or Salary effect they must also reach WFOverTimeNumberShiftHours.
            var actualMinuts = dto.ActualMinutes != null ? dto.ActualMinutes : (dto.ActualMinutesMorning + dto.ActualMinutesEvening);
            var actualMinutsInHour  = Math.Round((actualMinuts ?? 0) / 60, 2);
            if (dto.Approved != (byte)DepartmentApproval.Refused)
            {
                if (actualMinutsInHour  < overtimeMinHourCount) throw new CustomException(OverTimeRequestRes.MsgActualMinuteValidation);
                if (actualMinutsInHour  > overtimeMaxHourCount) throw new CustomException(string.Format(OverTimeRequestRes.OverTimeRequired, overtimeMaxHourCount));
                if (dto.OvertimeEffectCode == (byte?)OvertimeEffect.Balance || dto.OvertimeEffectCode == (byte?)OvertimeEffect.Salary)
                {
                    if (actualMinutsInHour  < overtimeHourCountToCount)
                        throw new CustomException(string.Format(OverTimeRequestRes.OvertimeHoursShouldBeMoreThanOrEqualOverTimeShiftHours, overtimeHourCountToCount));
                }
            }
        }

        /// <summary>
        /// Before an approval is saved, checks that every user type listed in the track's
        /// SendEmailAfterTrackToUserTypes can be resolved to an employee for the requester. This
        /// applies only when the OvertimeFinal request type sends email, the decision is Approved,
        /// and the signature has the highest step number among the request's final signatures. The
        /// list is comma-separated integers, so 2,5 gives types 2 and 5. An unresolved type throws
        /// unless the track sets SkippSendEmailAfterTrack.
        /// </summary>
        private void CheckSendEmailAfterTrackToUserType(OverTimeRequestFinalSignatureDto dto)
        {
            var overtimeRequest = _unitOfWork.OverTimeRequestRepo.GetById(dto.OverTimeRequestId);
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestTypes.OvertimeFinal);
            if (requestType.SendEmailNotification && dto.Approved == (byte)DepartmentApproval.Approved)
            {
                var maxStep = overtimeRequest.WfOverTimeRequestFinalSignatures.Select(x => x.StepNumber).Max();
                var stepNumber = overtimeRequest.WfOverTimeRequestFinalSignatures.FirstOrDefault(x => x.OverTimeRequestFinalSignatureId == dto.OverTimeRequestFinalSignatureId).StepNumber;
                if (maxStep == stepNumber && !string.IsNullOrEmpty(overtimeRequest.TrackCodeNavigation.SendEmailAfterTrackToUserTypes))
                {
                    var SendEmailAfterTrackToUserTypes = overtimeRequest.TrackCodeNavigation.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse).ToList();
                    foreach (var userTrackCode in SendEmailAfterTrackToUserTypes)
                    {
                        var signatoryEmployeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(overtimeRequest.EmployeeId, userTrackCode);
                        var signatoryEmployee = GetEmployeeByUserType(signatoryEmployeeType, userTrackCode);
                        if (signatoryEmployee == null && !overtimeRequest.TrackCodeNavigation.SkippSendEmailAfterTrack)
                        {
                            throw new CustomException(WorkflowCommonRes.MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the signature mails and returns the user ids from SendSignaturedMail, which
        /// SaveOverTimeFinalSignature passes to Firebase as UsersNotifAfterTrack. It returns an
        /// empty list when IsSendMail is false. The signatory is resolved as the IT-employee user
        /// type for the saving user's id.
        /// </summary>
        private List<int> SendMail(OverTimeRequestFinalSignatureDto dto, int userCode, OverTimeRequestDto requestDto)
        {
            var usersNotifAfterTrackAllTypes = new List<int>();
            if (SendMailData.IsSendMail)
            {
                var signatoryEmployeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)UserTypes.ITEmployee, dto.UserId);
                var signatoryEmployee = GetEmployeeByUserType(signatoryEmployeeType, (int)UserTypes.ITEmployee, dto.UserId);
                var templateAfterTrack = new EmailTemplateDto();

                // Once the request's FinalApproval is no longer pending, an extra after-track
                // template is taken from the final-approval track. It uses the track's approved
                // template when FinalApproval equals the Approved status, and its refused template
                // otherwise.
                if (requestDto.FinalApproval != (byte)DepartmentApproval.Pending)
                {
                    var finalApprovalTrack = _unitOfWork.TrackRepo.GetById(requestDto.FinalApprovalTrackCode.GetValueOrDefault());
                    var templateAfterTrackCode = requestDto.FinalApproval == (byte)RequestStatuses.Approved ? finalApprovalTrack.EmailUserTypeAfterTrackTemplateCode : finalApprovalTrack.EmailUserTypeRefusedAfterTrackTemplateCode;
                    templateAfterTrack = GetEmailTemplateForRequest(requestDto, dto.Approved, signatoryEmployee, null, templateAfterTrackCode);
                }

                // emailTemplate follows the signer's decision. sendingEmailTemplate uses the
                // pending template and is built only when the user code is positive; otherwise it
                // is null.
                var sigMailDto = new SignatureMailDto()
                {
                    EmployeeId = requestDto.EmployeeId,
                    RequestCreatedBy = requestDto.RecordAddBy,
                    NextUserTrackCode = userCode,
                    UserId = dto.UserId,
                    RequestId = requestDto.OverTimeRequestId.GetValueOrDefault(),
                    RequestTypeId = (int)RequestTypes.OvertimeFinal,
                    TrackCode = requestDto.FinalApprovalTrackCode.GetValueOrDefault(),
                    Approved = dto.Approved,
                    DepartmentApproval = requestDto.FinalApproval,
                    emailTemplate = GetEmailTemplateForRequest(requestDto, dto.Approved, signatoryEmployee, null),
                    sendingEmailTemplate = userCode > 0 ? GetEmailTemplateForRequest(requestDto, (byte)RequestStatuses.Pending, signatoryEmployee, null) : null,
                    emailTemplateAfterTrack = templateAfterTrack
                };
                usersNotifAfterTrackAllTypes = SendSignaturedMail(sigMailDto);
            }
            return usersNotifAfterTrackAllTypes;
        }

        /// <summary>
        /// Builds an email template for the decision value emptype, chosen for the requesting
        /// employee's level code (0 when missing). Pending and RefusedCanBeViewed share the sign
        /// template, while Approved and Refused have their own. A non-null templateAfterTrack
        /// replaces that choice with the template of that code. The body, and the message template
        /// when present, are filled from the request fields with RazorParse, and the message is
        /// then stripped of HTML.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForRequest(OverTimeRequestDto overTimeRequest, byte emptype, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, int? templateAfterTrack = null)
        {
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(overTimeRequest.EmployeeId, AppConfiguration.CurrentLanguage);
            var template = new EmailTemplateDto();
            switch (emptype)
            {
                case (int)DepartmentApproval.Pending:
                case (int)DepartmentApproval.RefusedCanBeViewed:
                    template = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplates.OvertimeFinalRequestSign, employee.LevelCode.GetValueOrDefault()));
                    break;
                case (int)DepartmentApproval.Approved:
                    template = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplates.OvertimeFinalRequestApproved, employee.LevelCode.GetValueOrDefault()));
                    break;
                case (int)DepartmentApproval.Refused:
                    template = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)EmailTemplates.OvertimeFinalRequestRefused, employee.LevelCode.GetValueOrDefault()));
                    break;
            }
            if (templateAfterTrack != null)
                template = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplateByCode(templateAfterTrack.GetValueOrDefault()));

            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestTypes.OvertimeFinal);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);
            var templateFields = GetTemplateFields(GetSignatureLink(requestTypeDto, overTimeRequest.OverTimeRequestId.GetValueOrDefault()), overTimeRequest, signatoryEmployee, receiverUser, employee);
            template.Body = template.Body.RazorParse(templateFields);
            if (!string.IsNullOrEmpty(template.MessageTemplate))
            {
                template.MessageTemplate = template.MessageTemplate.RazorParse(templateFields);
                template.MessageTemplate = ExtentionMethods.HTMLStripper(template.MessageTemplate);
            }
            // SubjectAppendCode appends the requester's Arabic or English name after a space. Any
            // other code still appends the space, with nothing after it.
            if (template.SubjectAppendCode.HasValue)
            {
                string subjectAppendItem = string.Empty;
                switch ((SubjectAppendItems)template.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.RequestEmployeeArabicName:
                        subjectAppendItem = employee.Arabic_Name;
                        break;
                    case SubjectAppendItems.RequestEmployeeEnglishName:
                        subjectAppendItem = employee.English_Name;
                        break;
                }
                template.Subject = template.Subject + " " + subjectAppendItem;
            }
            return template;
        }

        /// <summary>
        /// Builds the mobile template from the caller's notification code first, because that code
        /// may then be replaced. When the request's FinalApproval is decided, the code switches to
        /// the after-last-signature approved or refused code and a second template is built from
        /// it. Both templates travel in the same object to SendFirebaseNotificationSig.
        /// </summary>
        private void SendFirebaseNotification(OverTimeRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.MobileNotificationTemplate = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            if (requestDto.FinalApproval != (byte)DepartmentApproval.Pending)
            {
                firebaseNotification.NotificationTemplateCode = requestDto.FinalApproval == (byte)RequestStatuses.Approved ? (int)Enums.MobileNotificationTemplate.OvertimeFinalAfterLastSignatureApproved : (int)Enums.MobileNotificationTemplate.OvertimeFinalAfterLastSignatureRefused;
                firebaseNotification.MobileNotificationTemplateAfterTrack = GetNotificationTemplateForRequest(requestDto, firebaseNotification);
            }
            SendFirebaseNotificationSig(firebaseNotification);
        }

        /// <summary>
        /// Loads the mobile template for the notification code and request type, and fills both the
        /// English and Arabic bodies from the same fields. The signatory is the IT-employee user
        /// for the current user code, and no receiver name is given.
        /// </summary>
        private MobileNotificationTemplateDto GetNotificationTemplateForRequest(OverTimeRequestDto requestDto, FirebaseNotificationCommenDto firebaseNotification)
        {
            var signatoryEmployeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)UserTypes.ITEmployee, firebaseNotification.CurrentUserCode);
            var signatoryEmployee = GetEmployeeByUserType(signatoryEmployeeType, (int)UserTypes.ITEmployee, firebaseNotification.CurrentUserCode);
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requestDto.EmployeeId, AppConfiguration.CurrentLanguage);
            var notif = _mapper.Map<MobileNotificationTemplateDto>(_unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(firebaseNotification.NotificationTemplateCode, firebaseNotification.RequestType));
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestTypes.OvertimeFinal);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);
            var templateFields = GetTemplateFields(GetSignatureLink(requestTypeDto, requestDto.OverTimeRequestId.GetValueOrDefault()), requestDto, signatoryEmployee, null, employee);
            notif.Body = notif.Body.RazorParse(templateFields);
            notif.Arabic_Body = notif.Arabic_Body.RazorParse(templateFields);
            return notif;
        }

        /// <summary>
        /// Collects the placeholders used by mail and mobile templates. RequestDate is formatted
        /// yyyy-MM-dd and RequestDateEn dd-MM-yyyy. A null signatory or receiver yields empty
        /// names, but employee must not be null.
        /// </summary>
        private static OverTimeRequestFields GetTemplateFields(string signatureLink, OverTimeRequestDto overTimeRequest, EmployeeDto signatoryEmployee, EmployeeDto receiverUser, EmployeeInfo employee)
        {
            var templateFields = new OverTimeRequestFields()
            {
                EmployeeName = employee.English_Name,
                EmployeeNameAr = employee.Arabic_Name,
                DepartmentName = employee.DepartmentName,
                DepartmentNameAr = employee.DepartmentNameAr,
                SectionName = employee.SectionName,
                SectionNameAr = employee.SectionNameAr
            };
            templateFields.RequestDate = overTimeRequest.RequestDate.ToString("yyyy-MM-dd");
            templateFields.RequestDateEn = overTimeRequest.RequestDate.ToString("dd-MM-yyyy");
            templateFields.TotalMinutes = overTimeRequest.MinutesCount.ToString();
            templateFields.TotalHours = overTimeRequest.HoursCount.ToString();
            templateFields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            templateFields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            templateFields.ReceiverUserNameAr = receiverUser == null ? string.Empty : receiverUser.Arabic_Name;
            templateFields.ReceiverUserNameEn = receiverUser == null ? string.Empty : receiverUser.English_Name;
            templateFields.SignatureLink = signatureLink;
            return templateFields;
        }

        /// <summary>
        /// Builds the final-signature screen for an overtime request id, not a signature id. It
        /// runs the full recalculation: flexible shift, before-shift overtime, attendance-only type
        /// reclassification, morning/evening split, shift end, depend-on sources and the
        /// max-overtime cap. Problems are reported through ErrorMessage and CantEdit rather than
        /// thrown. The returned signature DTO carries the window and type that the save path can
        /// send back.
        /// </summary>
        public OverTimeFinalSigDetailsDto PrepareOverTimeFinal(long id)
        {
            var OverTimeFinalSigDetailsDto = new OverTimeFinalSigDetailsDto();
            var overtimeReq = _unitOfWork.OverTimeRequestRepo.GetById(id);
            var _overtimeReq = _mapper.Map<OverTimeRequestDto>(overtimeReq);
            OverTimeFinalSigDetailsDto.OverTimeRequest = _overtimeReq;
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(_overtimeReq.EmployeeId, AppConfiguration.CurrentLanguage);
            var employeeInfo = _mapper.Map<EmployeeInfoOutPutDto>(employee);            
            OverTimeFinalSigDetailsDto.EmployeeInfo = employeeInfo;
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((int)RequestTypes.Overtime);
            OverTimeFinalSigDetailsDto.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            OverTimeFinalSigDetailsDto.SignatureApprovedCommentMandatory = requestType.SignatureRefusedComentMandatory;
            var startPeriodTransaction = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFStartPeriodTransaction));
            var overTimeFromTimeAndToTimeAttandanceOnly = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFOvertimeFinalFromTimeAttandanceOnly)));
            var calculateOvertimeBeforeShift = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WfCalculateOvertimeBeforeShift)));
            var methodOFCalculateOvertime = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFMethodOFCalculateOvertime)));
            double attendanceOverMinutesEvening = 0;
            double attendanceOverMinutesMorning = 0;
            double overMinutesEvening = 0;
            double overMinutesMorning = 0;

            var employeeOverTime = _unitOfWork.EmployeeRepo.GetEmployeeOverTimeMinutes(_overtimeReq.EmployeeId, _overtimeReq.RequestDate, Convert.ToInt32(startPeriodTransaction));
            string overTimeTo = employeeOverTime.overTimeTo;
            string overTimeFrom = employeeOverTime.overTimeFrom;
            int shiftCode = employeeOverTime.ShiftCode;
            double overMinutes = employeeOverTime.overMinutes;

            // Before-shift overtime is decided here from the original attendance data but applied
            // only after the depend-on step, so when it holds it overrides any vacation or
            // permission window. It requires the option on, IgnoreMinutesBeforeTimeIn off, the
            // request ending at or before the shift start, and the request starting at or after
            // actual check-in. An empty check-in is treated as 00:00.
            bool isShiftBeforeActAttandance = false;
            if (employeeOverTime.ShiftTimeFrom != null)
            {
                var trueFrom = employeeOverTime.ShiftTimeFrom.Split(':');
                TimeSpan shiftFrom = new TimeSpan(Convert.ToInt32(trueFrom[0]), Convert.ToInt32(trueFrom[1]), 0);
                var trueFromAc = employeeOverTime.AcTimeIn.Split(':');
                var AcTimeIn = new TimeSpan();
                if (trueFromAc[0] != "" && trueFromAc.Length > 1)
                    AcTimeIn = new TimeSpan(Convert.ToInt32(trueFromAc[0]), Convert.ToInt32(trueFromAc[1]), 0);
                isShiftBeforeActAttandance = calculateOvertimeBeforeShift&& !employeeOverTime.IgnoreMinutesBeforeTimeIn 
                    && _overtimeReq.TimeTo <= shiftFrom && _overtimeReq.TimeFrom >= AcTimeIn;
            }
            // A flexible shift with fewer worked hours than required only flags the screen, and
            // only when the request has no depend-on source. Otherwise the start is moved back
            // from the attendance end exactly as in SetPropAndValidateWhenSaveFromIndex.
            if (employeeOverTime.ShifFlexible)
            {
                double WorkHour = employeeOverTime.WorkMinutes / 60;
                if (employeeOverTime.ShiftWorkingHours > WorkHour)
                {
                    if (_overtimeReq.DependOn == 0)
                    {
                        OverTimeFinalSigDetailsDto.ErrorMessage = string.Format(OverTimeRequestRes.MsgForEmployee, _overtimeReq.EmployeeId) + ValidationMessageRes.MsgOvertimeAttandanceNotVaild + " " + overtimeReq.RequestDate.ToString("yyyy-MM-dd"); //Employee :{0} Data attendance not valid For Day: {1}
                        OverTimeFinalSigDetailsDto.CantEdit = true;
                    }
                }
                else
                {
                    var trueFrom = overTimeTo.Split(':');
                    TimeSpan overTimeToTime = new TimeSpan(Convert.ToInt32(trueFrom[0]), Convert.ToInt32(trueFrom[1]), 0);
                    var WorkHours = WorkHour - employeeOverTime.ShiftWorkingHours;
                    overTimeFrom = overTimeToTime.Add(TimeSpan.FromHours(-WorkHours)).ToString();
                    var trueFromTo = overTimeFrom.Split(':');
                    overTimeToTime = new TimeSpan(Convert.ToInt32(trueFromTo[0]), Convert.ToInt32(trueFromTo[1]), 0);
                    overTimeFrom = overTimeToTime.ToString();
                }
            }
            // With no depend-on source in attendance-only mode, a missing attendance start or end
            // makes the screen read-only with an error, but processing continues.
            if (_overtimeReq.DependOn == 0 && overTimeFromTimeAndToTimeAttandanceOnly)
            {
                if (string.IsNullOrEmpty(overTimeFrom) || string.IsNullOrEmpty(overTimeTo))
                {
                    OverTimeFinalSigDetailsDto.ErrorMessage = OverTimeRequestRes.MsgOvertimeFinalFromTimeAttandanceNotVaild;
                    OverTimeFinalSigDetailsDto.CantEdit = true;
                }
            }

            if (overTimeFromTimeAndToTimeAttandanceOnly)
            {
                if (!string.IsNullOrEmpty(overTimeFrom) && !string.IsNullOrEmpty(overTimeTo))
                {
                    var trueFrom = overTimeFrom.Split(':');
                    TimeSpan timeFrom = new TimeSpan(Convert.ToInt32(trueFrom[0]), Convert.ToInt32(trueFrom[1]), 0);
                    var trueTo = overTimeTo.Split(':');
                    TimeSpan timeTo = new TimeSpan(Convert.ToInt32(trueTo[0]), Convert.ToInt32(trueTo[1]), 0);
                    var _overTimeType = GetOverTimeFactor(
                            _overtimeReq.EmployeeId,
                            _overtimeReq.RequestDate, timeFrom, timeTo, false, methodOFCalculateOvertime);
                    _overtimeReq.OvertimeTypeCode = _overTimeType.OvertimeTypeCode;
                }
            }

            if (_overtimeReq.OvertimeTypeCode == (int)OvertimeTypes.MorningAndEvening)
            {
                CalcOverTimeMorningAndEvening(_overtimeReq, ref attendanceOverMinutesEvening, ref attendanceOverMinutesMorning, out overMinutesEvening, out overMinutesMorning, overTimeTo, overTimeFrom);
            }
            // For a non-flexible shift the start becomes the shift end, while a flexible shift
            // keeps the start computed above.
            GetShiftDetails(shiftCode, out string ShiftName, out string shiftFromTime, out string shiftToTime, employeeOverTime);
            if (!employeeOverTime.ShifFlexible)
            {
                overTimeFrom = shiftToTime;
            }
            OverTimeFinalSigDetailsDto.OvertimeTypeName = AppConfiguration.CurrentLanguage == Languages.Arabic ? _unitOfWork.OverTimeTypeRepo.GetById(_overtimeReq.OvertimeTypeCode.GetValueOrDefault()).Arabic_Name : _unitOfWork.OverTimeTypeRepo.GetById(_overtimeReq.OvertimeTypeCode.GetValueOrDefault()).Name;

            string msgOverTimeDependOn = null;
            string dependOnTimeFrom = string.Empty;
            string dependOnTimeTo = string.Empty;
            if (_overtimeReq.DependOn != 0)
            {
                CheckOverTimeDependOn(_overtimeReq, ref overTimeTo, ref overTimeFrom, ref overMinutes, ref msgOverTimeDependOn, ref dependOnTimeFrom, ref dependOnTimeTo , shiftToTime);
            }
            if (isShiftBeforeActAttandance)
            {
                overTimeFrom = employeeOverTime.AcTimeIn;
                var trueAcTimeIn = overTimeFrom.Split(':');
                TimeSpan AcTimeIn = new TimeSpan(Convert.ToInt32(trueAcTimeIn[0]), Convert.ToInt32(trueAcTimeIn[1]), 0);
                overTimeTo = employeeOverTime.ShiftTimeFrom;
                var trueShiftFrom = overTimeTo.Split(':');
                var timeBeforeShift = new TimeSpan(Convert.ToInt32(trueShiftFrom[0]), Convert.ToInt32(trueShiftFrom[1]), 0) - AcTimeIn;
                overMinutes = timeBeforeShift.TotalMinutes;
            }
            OverTimeFinalSigDetailsDto.OverMinutes = overMinutes;
            OverTimeFinalSigDetailsDto.MsgOverTimeDependOn = msgOverTimeDependOn;
            OverTimeFinalSigDetailsDto.DependOnTimeFrom = dependOnTimeFrom;
            OverTimeFinalSigDetailsDto.DependOnTimeTo = dependOnTimeTo;
            OverTimeFinalSigDetailsDto.ShiftName = ShiftName;
            OverTimeFinalSigDetailsDto.ShiftFromTime = shiftFromTime;
            OverTimeFinalSigDetailsDto.ShiftToTime = shiftToTime;
            var overTimeFinalDontMoreThanMaxOverTime = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFOvertimeFinalDontExceedMaxOverTime)));
            var maxOverTimesCountHour = Convert.ToDouble(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFMaxOverTimeHoursCount)));
            // When both options are on, the max-overtime cap trims the attendance split before it
            // is shown and before the proposed halves are chosen from it.
            if (overTimeFinalDontMoreThanMaxOverTime && overTimeFromTimeAndToTimeAttandanceOnly)
            {
                RecalcaOverTimeMinuteEveningAndMoriningDependOnMaxOverTime(maxOverTimesCountHour, overTimeFrom, _overtimeReq, ref attendanceOverMinutesEvening, ref attendanceOverMinutesMorning);
            }
            OverTimeFinalSigDetailsDto.OverMinutesEvening = overMinutesEvening;
            OverTimeFinalSigDetailsDto.OverMinutesMorning = overMinutesMorning;
            OverTimeFinalSigDetailsDto.AttandanceOverMinutesEvening = attendanceOverMinutesEvening;
            OverTimeFinalSigDetailsDto.AttandanceOverMinutesMorning = attendanceOverMinutesMorning;
            double? actualMinutes;
            // Attendance-only mode proposes attendance values as they are; otherwise each value is
            // the smaller of the attendance and request figures. After any completed final
            // signature, that signature's stored values replace them.
            double? actualMinutesEvening = overTimeFromTimeAndToTimeAttandanceOnly || attendanceOverMinutesEvening < overMinutesEvening ? attendanceOverMinutesEvening : overMinutesEvening;
            double? actualMinutesMorning = overTimeFromTimeAndToTimeAttandanceOnly || attendanceOverMinutesMorning < overMinutesMorning ? attendanceOverMinutesMorning : overMinutesMorning;
            if (_unitOfWork.OverTimeRequestFinalSignatureRepo.CheckHaveAnySignatureDone(_overtimeReq.OverTimeRequestId.GetValueOrDefault()))
            {

                var signatureCode = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetSignatureCodeDone(_overtimeReq.OverTimeRequestId.GetValueOrDefault());
                var doneSignature = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetFinalSignatureById(signatureCode);
                actualMinutes = doneSignature.ActualMinutes;
                actualMinutesEvening = doneSignature.ActualMinutesEvening;
                actualMinutesMorning = doneSignature.ActualMinutesMorning;
            }
            else
            {
                actualMinutes = overTimeFromTimeAndToTimeAttandanceOnly || overMinutes < _overtimeReq.MinutesCount ? overMinutes : _overtimeReq.MinutesCount;
                actualMinutesEvening = overTimeFromTimeAndToTimeAttandanceOnly || attendanceOverMinutesEvening < overMinutesEvening ? attendanceOverMinutesEvening : overMinutesEvening;
                actualMinutesMorning = overTimeFromTimeAndToTimeAttandanceOnly || attendanceOverMinutesMorning < overMinutesMorning ? attendanceOverMinutesMorning : overMinutesMorning;
            }

            // The type's Factor applies unless the effect is Balance and BalanceFactor is set and
            // positive. For MorningAndEvening requests, separate morning and evening factors come
            // from the MorningEnd and EveningBegin type rows under the same balance rule. For
            // other types both stay 0.
            var overTimeType = _unitOfWork.OverTimeTypeRepo.GetById(_overtimeReq.OvertimeTypeCode.GetValueOrDefault());
            double factor = overTimeType.Factor;
            if (_overtimeReq.OvertimeEffectCode == (byte?)OvertimeEffect.Balance && overTimeType.BalanceFactor != null && overTimeType.BalanceFactor > 0)
            {
                factor = overTimeType.BalanceFactor ?? 0;
            }
            OverTimeFinalSigDetailsDto.Factor = factor;
            OverTimeFinalSigDetailsDto.FactorMorning = 0;
            OverTimeFinalSigDetailsDto.FactorEvening = 0;
            if (_overtimeReq.OvertimeTypeCode.GetValueOrDefault() == (byte)OvertimeTypes.MorningAndEvening)
            {
                var _overTimeTypeMorning = _unitOfWork.OverTimeTypeRepo.GetById((byte)OvertimeTypes.MorningEnd);
                var _overTimeTypeEvening = _unitOfWork.OverTimeTypeRepo.GetById((byte)OvertimeTypes.EveningBegin);
                OverTimeFinalSigDetailsDto.FactorMorning = _overTimeTypeMorning.Factor;
                OverTimeFinalSigDetailsDto.FactorEvening = _overTimeTypeEvening.Factor;
                if (_overtimeReq.OvertimeEffectCode == (byte?)OvertimeEffect.Balance && _overTimeTypeMorning.BalanceFactor != null && _overTimeTypeMorning.BalanceFactor > 0)
                {
                    OverTimeFinalSigDetailsDto.FactorMorning = _overTimeTypeMorning.BalanceFactor ?? 0;
                }
                if (_overtimeReq.OvertimeEffectCode == (byte?)OvertimeEffect.Balance && _overTimeTypeEvening.BalanceFactor != null && _overTimeTypeEvening.BalanceFactor > 0)
                {
                    OverTimeFinalSigDetailsDto.FactorEvening = _overTimeTypeEvening.BalanceFactor ?? 0;
                }
            }
            
            // BalanceDueDay defaults to 1.0, or to the request's BalanceDaysCount when set. With
            // WFPlacementOvertimeFinalHoursToShifthours on and Balance effect, it is recomputed as
            // factored hours divided by WFOverTimeNumberShiftHours, rounded to two decimals.
            // Example: 240 minutes at factor 1.5 with 8 shift hours give 240 × 1.5 / 60 / 8 =
            // 0.75. For MorningAndEvening, each half is rounded separately and the two are summed.
            OverTimeFinalSigDetailsDto.BalanceDueDay = 1.0;
            if (_overtimeReq.BalanceDaysCount != null)
            {
                OverTimeFinalSigDetailsDto.BalanceDueDay = (double)_overtimeReq.BalanceDaysCount;
            }
            
            var finalApproveHoursToShifthours = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFPlacementOvertimeFinalHoursToShifthours)));
            if (finalApproveHoursToShifthours && _overtimeReq.OvertimeEffectCode == (byte?)OvertimeEffect.Balance)
            {
                var overtimeHourCountToCount = Convert.ToDouble(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParameters.WFOverTimeNumberShiftHours)));
                if (_overtimeReq.OvertimeTypeCode.GetValueOrDefault() == (byte)OvertimeTypes.MorningAndEvening)
                {
                    var morningMinutes = Math.Round(actualMinutesMorning.GetValueOrDefault() * OverTimeFinalSigDetailsDto.FactorMorning / 60 / overtimeHourCountToCount,2);
                    var evenintMinutes = Math.Round(actualMinutesEvening.GetValueOrDefault() * OverTimeFinalSigDetailsDto.FactorEvening / 60 / overtimeHourCountToCount,2);                    
                    OverTimeFinalSigDetailsDto.BalanceDueDay = Math.Round(morningMinutes + evenintMinutes,2);
                }
                else
                {
                    OverTimeFinalSigDetailsDto.BalanceDueDay = Math.Round(actualMinutes.GetValueOrDefault() * factor / 60 / overtimeHourCountToCount,2);
                }
            }

            // OverTimeRequestFinalSignatureId is left unset. The window strings carry the final
            // start and end for the save path.
            var signature = new OverTimeRequestFinalSignatureDto
            {
                OverTimeRequestId = id,
                ActualMinutes = actualMinutes,
                ActualMinutesMorning = actualMinutesMorning,
                ActualMinutesEvening = actualMinutesEvening,
                OvertimeTypeCode = _overtimeReq.OvertimeTypeCode.GetValueOrDefault(),
                OverTimeFromAttandance = overTimeFrom,
                OverTimeToAttandance = overTimeTo
            };
            OverTimeFinalSigDetailsDto.OverTimeRequestFinalSignature = signature;

            return OverTimeFinalSigDetailsDto;
        }

        /// <summary>
        /// Recalculates proposed overtime for every request matched by the search and returns the
        /// view rows with their minutes, window, shift and type filled in. Configuration is read
        /// once in a single query, and both attendance and the requests themselves are loaded in
        /// bulk. A row that throws, or has a flexible shift with too few worked hours, is skipped
        /// and returned with whatever values it had at that point.
        /// </summary>
        public List<OverTimeRequestCalculateEmpOvertimeView> CalculateEmployeesOvertimeFinal(RequestSearchDto searchDto)
        {
            var search = _mapper.Map<RequestSearchModel>(searchDto);
            var overTimeRequestCalculateEmpOvertimeModels = _unitOfWork.OverTimeRequestFinalSignatureRepo.CalculateEmployeesOvertimeFinal(search, AppConfiguration.CurrentLanguage);
            var overTimeRequests = _mapper.Map<List<OverTimeRequestCalculateEmpOvertimeView>>(overTimeRequestCalculateEmpOvertimeModels);
            // An empty result returns at once, which also keeps the first-row date used below
            // valid.
            if (overTimeRequests.Count == 0)
                return overTimeRequests;

            var requestsConfigParams = new List<string>
            {
                Convert.ToString(ConfigParameters.WFStartPeriodTransaction),
                Convert.ToString(ConfigParameters.WFOvertimeFinalFromTimeAttandanceOnly),
                Convert.ToString(ConfigParameters.WFOvertimeFinalDontExceedMaxOverTime),
                Convert.ToString(ConfigParameters.WFMaxOverTimeHoursCount),
                Convert.ToString(ConfigParameters.WFMethodOFCalculateOvertime)
            };
            // GetByIdz fetches the five parameters in one call, and the typed getters read each
            // value from that set.
            var configParmerObjects = _unitOfWork.ConfigParametersRepo.GetByIdz(requestsConfigParams);

            var overTimeRequestConfigParameter = new OverTimeRequestConfigParameter();
            overTimeRequestConfigParameter.WFStartPeriodTransaction = ConfigParameters.GetIntConfig(configParmerObjects, Convert.ToString(ConfigParameters.WFStartPeriodTransaction));
            overTimeRequestConfigParameter.WFOvertimeFinalFromTimeAttandanceOnly = ConfigParameters.GetBoolConfig(configParmerObjects, Convert.ToString(ConfigParameters.WFOvertimeFinalFromTimeAttandanceOnly));
            overTimeRequestConfigParameter.WFOvertimeFinalDontExceedMaxOverTime = ConfigParameters.GetBoolConfig(configParmerObjects, Convert.ToString(ConfigParameters.WFOvertimeFinalDontExceedMaxOverTime));
            overTimeRequestConfigParameter.WFMaxOverTimeHoursCount = ConfigParameters.GetDoubleConfig(configParmerObjects, Convert.ToString(ConfigParameters.WFMaxOverTimeHoursCount));
            overTimeRequestConfigParameter.WFMethodOFCalculateOvertime = ConfigParameters.GetIntConfig(configParmerObjects, Convert.ToString(ConfigParameters.WFMethodOFCalculateOvertime));

            var Ids = overTimeRequests.Select(x => x.EmployeeId).ToList();
            // Bulk attendance is requested for all employees using the first row's RequestDate. A
            // row on another date, or missing from the bulk result, falls back to a single
            // GetEmployeeOverTimeMinutes call for its own date.
            var employeesOverTimes=_unitOfWork.EmployeeRepo.GetEmployeeLstOverTimeMinutes(Ids, overTimeRequests[0].RequestDate, overTimeRequestConfigParameter.WFStartPeriodTransaction);
            var overtimesRequests= _unitOfWork.OverTimeRequestRepo.GetByIdz(overTimeRequests.Select(x => x.OverTimeRequestId.Value ).ToList());
            foreach (var overTimeRequest in overTimeRequests)
            {
                try
                {
                    double attendanceOverMinutesEvening = 0;
                    double attendanceOverMinutesMorning = 0;
                    double overMinutesEvening = 0;
                    double overMinutesMorning = 0;
                    var employeeOverTime = employeesOverTimes.Where(x => x.EmployeeCode == overTimeRequest.EmployeeId
                    && x.AttendanceDate.Date == overTimeRequest.RequestDate.Date).FirstOrDefault();
                    if (employeeOverTime is null)
                        employeeOverTime = _unitOfWork.EmployeeRepo.GetEmployeeOverTimeMinutes(overTimeRequest.EmployeeId, overTimeRequest.RequestDate, Convert.ToInt32(overTimeRequestConfigParameter.WFStartPeriodTransaction));
                    string overTimeTo = employeeOverTime.overTimeTo;
                    string overTimeFrom = employeeOverTime.overTimeFrom;
                    int shiftCode = employeeOverTime.ShiftCode;
                    double overMinutes = employeeOverTime.overMinutes;
                    // Flexible-shift handling matches PrepareOverTimeFinal, except that a
                    // shortfall skips the row instead of flagging it.
                    if (employeeOverTime.ShifFlexible)
                    {
                        double WorkHour = employeeOverTime.WorkMinutes / 60;
                        if (employeeOverTime.ShiftWorkingHours > WorkHour)
                        {
                            continue;
                        }
                        var trueFrom = overTimeTo.Split(':');
                        TimeSpan overTimeToTime = new TimeSpan(Convert.ToInt32(trueFrom[0]), Convert.ToInt32(trueFrom[1]), 0);

                        var WorkHours = WorkHour - employeeOverTime.ShiftWorkingHours;
                        overTimeFrom = overTimeToTime.Add(TimeSpan.FromHours(-WorkHours)).ToString();
                        var trueFromTo = overTimeFrom.Split(':');
                        overTimeToTime = new TimeSpan(Convert.ToInt32(trueFromTo[0]), Convert.ToInt32(trueFromTo[1]), 0);
                        overTimeFrom = overTimeToTime.ToString();
                    }
                    // In attendance-only mode the row's type is reclassified from the attendance
                    // window. Only the view row receives the new type; the request DTO built below
                    // keeps the stored type, and that DTO is what the split and the cap receive.
                    if (overTimeRequestConfigParameter.WFOvertimeFinalFromTimeAttandanceOnly)
                    {
                        if (!string.IsNullOrEmpty(overTimeFrom) && !string.IsNullOrEmpty(overTimeTo))
                        {
                            var trueFrom = overTimeFrom.Split(':');
                            TimeSpan timeFrom = new TimeSpan(Convert.ToInt32(trueFrom[0]), Convert.ToInt32(trueFrom[1]), 0);
                            var trueTo = overTimeTo.Split(':');
                            TimeSpan timeTo = new TimeSpan(Convert.ToInt32(trueTo[0]), Convert.ToInt32(trueTo[1]), 0);
                            var _overTimeType = GetOverTimeFactor(
                                overTimeRequest.EmployeeId,
                                overTimeRequest.RequestDate, timeFrom, timeTo, false, overTimeRequestConfigParameter.WFMethodOFCalculateOvertime);
                            overTimeRequest.OvertimeTypeCode = _overTimeType.OvertimeTypeCode.GetValueOrDefault();
                        }                        
                    }
                    // Here the start is replaced by the shift end before the morning/evening
                    // split, so the attendance split is measured from the shift end.
                    // GetFinalSigWithDetails and PrepareOverTimeFinal split before this
                    // replacement.
                    GetShiftDetails(shiftCode, out string ShiftName, out string shiftFromTime, out string shiftToTime, employeeOverTime);

                    overTimeFrom = shiftToTime;
                    var overTimeRequestPrim = overtimesRequests.Where(x => x.OverTimeRequestId == overTimeRequest.OverTimeRequestId.GetValueOrDefault()).FirstOrDefault();
                    var overTimeRequestDto = _mapper.Map<OverTimeRequestDto>(overTimeRequestPrim);
                    if (overTimeRequest.OvertimeTypeCode == (int)OvertimeTypes.MorningAndEvening)
                    {
                        CalcOverTimeMorningAndEvening(overTimeRequestDto, ref attendanceOverMinutesEvening, ref attendanceOverMinutesMorning, out overMinutesEvening, out overMinutesMorning, overTimeTo, overTimeFrom);
                        if (overTimeRequestConfigParameter.WFOvertimeFinalDontExceedMaxOverTime && overTimeRequestConfigParameter.WFOvertimeFinalFromTimeAttandanceOnly)
                        {
                            RecalcaOverTimeMinuteEveningAndMoriningDependOnMaxOverTime(overTimeRequestConfigParameter.WFMaxOverTimeHoursCount, overTimeFrom, overTimeRequestDto, ref attendanceOverMinutesEvening, ref attendanceOverMinutesMorning);
                        }
                        double? attendanceOverMinutesEveningFinal = overTimeRequestConfigParameter.WFOvertimeFinalFromTimeAttandanceOnly || attendanceOverMinutesEvening < overMinutesEvening ? attendanceOverMinutesEvening : overMinutesEvening;
                        double? attendanceOverMinutesMorningFinal = overTimeRequestConfigParameter.WFOvertimeFinalFromTimeAttandanceOnly || attendanceOverMinutesMorning < overMinutesMorning ? attendanceOverMinutesMorning : overMinutesMorning;
                        overTimeRequest.ActualMinutesMorning = attendanceOverMinutesMorningFinal;
                        overTimeRequest.ActualMinutesEvening = attendanceOverMinutesEveningFinal;
                    }
                    string msgOverTimeDependOn = null;
                    string dependOnTimeFrom = string.Empty;
                    string dependOnTimeTo = string.Empty;

                    if (overTimeRequest.DependOn != 0)
                    {
                        CheckOverTimeDependOn(overTimeRequestDto, ref overTimeTo, ref overTimeFrom, ref overMinutes, ref msgOverTimeDependOn, ref dependOnTimeFrom, ref dependOnTimeTo, shiftToTime);
                    }
                    // ActualMinutes follows the same attendance-only or smaller-of rule used
                    // elsewhere. A completed final signature's stored values then override all
                    // three minute fields.
                    overTimeRequest.ActualMinutes = overTimeRequestConfigParameter.WFOvertimeFinalFromTimeAttandanceOnly || overMinutes < overTimeRequest.MinutesCount ? overMinutes : overTimeRequest.MinutesCount;
                    if (_unitOfWork.OverTimeRequestFinalSignatureRepo.CheckHaveAnySignatureDone(overTimeRequestDto.OverTimeRequestId.GetValueOrDefault()))
                    {

                        var signatureCode = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetSignatureCodeDone(overTimeRequestDto.OverTimeRequestId.GetValueOrDefault());
                        var signature = _unitOfWork.OverTimeRequestFinalSignatureRepo.GetFinalSignatureById(signatureCode);
                        overTimeRequest.ActualMinutes = signature.ActualMinutes;
                        overTimeRequest.ActualMinutesEvening = signature.ActualMinutesEvening;
                        overTimeRequest.ActualMinutesMorning = signature.ActualMinutesMorning;
                    }
                    overTimeRequest.OverMinutes = overMinutes;
                    overTimeRequest.OverTimeFromAttandance = overTimeFrom;
                    overTimeRequest.OverTimeToAttandance = overTimeTo;
                    overTimeRequest.ShiftName = ShiftName;
                    overTimeRequest.ShiftFromTime = shiftFromTime;
                    overTimeRequest.ShiftToTime = shiftToTime;

                    var overTimeType = _unitOfWork.OverTimeTypeRepo.GetById(overTimeRequest.OvertimeTypeCode);
                    overTimeRequest.OvertimeTypeName = AppConfiguration.CurrentLanguage == Languages.Arabic ? overTimeType.Arabic_Name : overTimeType.Name;

                    // These type checks run last, so for those codes the split is set from
                    // overMinutes even when a completed signature supplied stored values above.
                    if (overTimeRequest.OvertimeTypeCode == 8) //if morning
                    {
                        overTimeRequest.ActualMinutesMorning = overMinutes;
                        overTimeRequest.ActualMinutesEvening = 0;
                    }
                    if (overTimeRequest.OvertimeTypeCode == 9 || overTimeRequest.OvertimeTypeCode == 10) //if evening
                    {
                        overTimeRequest.ActualMinutesEvening = overMinutes;
                        overTimeRequest.ActualMinutesMorning = 0;
                    }
                }
                catch (Exception)
                {
                    // Any exception, including a failure to parse an attendance string, skips only
                    // this row, and the loop continues with the rest.
                    continue;
                }  
            }
            return overTimeRequests;
        }
        /// <summary>
        /// Trims the attendance split so that morning plus evening does not exceed
        /// maxOverTimesCountHour hours; nothing changes when the total is within the cap. For
        /// MorningEnd only morning is reduced, and for EveningBegin or NightTime only evening. For
        /// MorningAndEvening, the overtime type for overTimeFrom decides which half is trimmed
        /// first: evening first when it is MorningEnd, otherwise morning first. When that half is
        /// smaller than the excess, it goes to 0 and the rest comes off the other half.
        /// </summary>
        private void RecalcaOverTimeMinuteEveningAndMoriningDependOnMaxOverTime(double maxOverTimesCountHour, string overTimeFrom, OverTimeRequestDto overTimeRequestDto, ref double attendanceOverMinutesEvening, ref double attendanceOverMinutesMorning)
        {
            var containerMinuteCount = attendanceOverMinutesEvening + attendanceOverMinutesMorning;
            var maxMinuteCount = maxOverTimesCountHour * 60;
            if (containerMinuteCount > maxMinuteCount)
            {
                // Example: evening 200 and morning 100 with a 4-hour cap give 300 - 240 = 60
                // excess. Trimming evening first leaves 140 and 100, and trimming morning first
                // leaves 200 and 40. With morning 30 and morning trimmed first, morning becomes 0
                // and evening loses the remaining 30, giving 170.
                var countMinuteMoreThanMax = containerMinuteCount - maxMinuteCount;
                if (overTimeRequestDto.OvertimeTypeCode.GetValueOrDefault() == (int)OvertimeTypes.MorningEnd)
                {
                    attendanceOverMinutesMorning = attendanceOverMinutesMorning - countMinuteMoreThanMax;
                }
                if (overTimeRequestDto.OvertimeTypeCode.GetValueOrDefault() == (int)OvertimeTypes.EveningBegin || overTimeRequestDto.OvertimeTypeCode.GetValueOrDefault() == (int)OvertimeTypes.NightTime)
                {
                    attendanceOverMinutesEvening = attendanceOverMinutesEvening - countMinuteMoreThanMax;
                }
                if (overTimeRequestDto.OvertimeTypeCode.GetValueOrDefault() == (int)OvertimeTypes.MorningAndEvening)
                {
                    // TimeSpan.Parse throws if overTimeFrom is empty or not a time. Callers reach
                    // this only when attendance-only mode and the cap option are both on.
                    var overTimeType = _unitOfWork.OverTimeTypeRepo.GetOvertimeTypeByTimeFrom(TimeSpan.Parse(overTimeFrom));
                    if (overTimeType.OvertimeTypeCode == (int)OvertimeTypes.MorningEnd)
                    {
                        if (attendanceOverMinutesEvening >= countMinuteMoreThanMax)
                        {
                            attendanceOverMinutesEvening = attendanceOverMinutesEvening - countMinuteMoreThanMax;
                        }
                        else
                        {
                            attendanceOverMinutesMorning = attendanceOverMinutesMorning - (countMinuteMoreThanMax - attendanceOverMinutesEvening);
                            attendanceOverMinutesEvening = 0;
                        }
                    }
                    else
                    {
                        if (attendanceOverMinutesMorning >= countMinuteMoreThanMax)
                        {
                            attendanceOverMinutesMorning = attendanceOverMinutesMorning - countMinuteMoreThanMax;
                        }
                        else
                        {
                            attendanceOverMinutesEvening = attendanceOverMinutesEvening - (countMinuteMoreThanMax - attendanceOverMinutesMorning);
                            attendanceOverMinutesMorning = 0;
                        }
                    }

                }
            }
        }
        #endregion: Methods
    }
}
