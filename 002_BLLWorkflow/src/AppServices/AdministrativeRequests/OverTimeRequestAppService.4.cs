using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using Logging;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.AdministrativeRequests.Resource;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Resource;
using OfficeOpenXml;
using SST.Dapper;
using SST.Exceptions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// The overtime request's own steps that the other pieces call: its settings, its checks, the
    /// save of one request per employee with its signatures along the track, the overtime type of
    /// a time range, call-outs, and the rows of an uploaded sheet.
    /// </summary>
    public partial class OverTimeRequestAppService
    {
        private OverTimeRequestConfigParameter GetOverTimeRequestConfigParameter()
        {
            return new OverTimeRequestConfigParameter
            {
                WfOverTimeRequestCommentMandatory = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WfOverTimeRequestCommentMandatory")),
                WFDisplayOverTimeRequestToDate = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(ConfigParametersKeys.WFDisplayOverTimeRequestToDate)),
                OverTimeFinalRequired = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(ConfigParametersKeys.WFOverTimeFinalRequired)),
                DependsOnTheMonthOfClosure = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFDependsOnTheMonthOfClosure")),
                WFStartPeriodTransaction = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFStartPeriodTransaction")),
                WFMinOverTimeHoursCount = Convert.ToDouble(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(ConfigParametersKeys.WFMinOverTimeHoursCount)),
                WFMaxOverTimeHoursCount = Convert.ToDouble(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(ConfigParametersKeys.WFMaxOverTimeHoursCount)),
                WFMethodOFCalculateOvertime = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(ConfigParametersKeys.WFMethodOFCalculateOvertime))
            };
        }

        /// <summary>
        /// The checks of a request before it is saved, in order: the time range (To after From,
        /// unless it runs into the next day), the open period when closure is enforced, and the
        /// minimum and maximum hours when they are set. Fills the minutes and hours from the range
        /// when none are given.
        /// </summary>
        private bool ValidateOverTimeRequest(OverTimeRequestDto overTimeRequest, OverTimeRequestConfigParameter overTimeConfig)
        {
            if (!overTimeRequest.IsNextDay && overTimeRequest.TimeTo <= overTimeRequest.TimeFrom)
                throw new CustomException(OverTimeRequestRes.MsgTimeToAfterTimeFrom);

            if (overTimeConfig.DependsOnTheMonthOfClosure)
            {
                SetMinAndMaxDate(overTimeRequest);
                if (overTimeRequest.RequestDate.Date < overTimeRequest.MinDate || overTimeRequest.RequestDate.Date > overTimeRequest.MaxDate)
                    throw new CustomException(string.Format(OverTimeRequestRes.MsgDateOutsideOpenPeriod, overTimeRequest.MinDate.ToString("yyyy-MM-dd"), overTimeRequest.MaxDate.ToString("yyyy-MM-dd")));
            }

            if (overTimeRequest.MinutesCount <= 0)
            {
                var range = overTimeRequest.TimeTo - overTimeRequest.TimeFrom;
                overTimeRequest.MinutesCount = Math.Round((overTimeRequest.IsNextDay ? range.Add(TimeSpan.FromDays(1)) : range).TotalMinutes);
            }
            overTimeRequest.HoursCount = Math.Round(overTimeRequest.MinutesCount / 60, 2);

            if (overTimeConfig.WFMinOverTimeHoursCount > 0 && overTimeRequest.HoursCount < overTimeConfig.WFMinOverTimeHoursCount)
                throw new CustomException(string.Format(OverTimeRequestRes.MsgMinOverTimeHours, overTimeConfig.WFMinOverTimeHoursCount));
            if (overTimeConfig.WFMaxOverTimeHoursCount > 0 && overTimeRequest.HoursCount > overTimeConfig.WFMaxOverTimeHoursCount)
                throw new CustomException(string.Format(OverTimeRequestRes.MsgMaxOverTimeHours, overTimeConfig.WFMaxOverTimeHoursCount));
            return true;
        }

        /// <summary>
        /// Saves the request once per employee (the EmployeeCodes list, else EmployeeId): in add
        /// mode a new request with its signatures along the employee's track, in edit mode the
        /// stored one while nobody has acted on it and by who added it. Each saved id goes into
        /// overTimeRequestIds, each first approver into employeeReceivers.
        /// </summary>
        private void SaveRequest(OverTimeRequestDto overTimeRequest, List<EmployeeDto> employeeReceivers, List<AuditDataModel> loggedData,
            OverTimeRequestConfigParameter overTimeConfig, List<long> overTimeRequestIds)
        {
            bool isAdd = overTimeRequest.OverTimeRequestId.GetValueOrDefault() == 0;
            var employeeCodes = isAdd && !string.IsNullOrEmpty(overTimeRequest.EmployeeCodes)
                ? overTimeRequest.EmployeeCodes.Split(',').Select(int.Parse).ToList()
                : new List<int> { overTimeRequest.EmployeeId };

            foreach (var employeeCode in employeeCodes)
            {
                if (_unitOfWork.OverTimeRequestRepo.CheckHaveRequestInDate(employeeCode, overTimeRequest.RequestDate, isAdd ? null : overTimeRequest.OverTimeRequestId))
                    throw new CustomException(string.Format(OverTimeRequestRes.MsgEmployeeHaveOverTimeRequest, overTimeRequest.RequestDate.ToString("yyyy-MM-dd")));

                var entity = _mapper.Map<OverTimeRequest>(overTimeRequest);
                entity.EmployeeId = employeeCode;
                entity.DepartmentApproval = (byte)EnWfRequestStatus.Pending;
                entity.MainType = overTimeRequest.MainType ?? (byte)EmployeeRequestApprovalEnum.Pending;
                if (isAdd || entity.TrackCode == 0)
                    entity.TrackCode = _unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrackReturnTrack(employeeCode, (int)RequestTypeEnum.OverTimeRequest)?.TrackId
                                       ?? throw new CustomException(OverTimeRequestRes.MsgTrackRequired);

                // The type and factor come from the time range unless a type is given.
                var overTimeType = overTimeRequest.OvertimeTypeCode.GetValueOrDefault() == 0
                    ? GetOverTimeFactor(employeeCode, overTimeRequest.RequestDate, overTimeRequest.TimeFrom, overTimeRequest.TimeTo, overTimeRequest.IsNextDay, overTimeConfig.WFMethodOFCalculateOvertime, true)
                    : _mapper.Map<OverTimeTypeDto>(_unitOfWork.OverTimeTypeRepo.GetById(overTimeRequest.OvertimeTypeCode.Value));
                entity.OvertimeTypeCode = overTimeType.OvertimeTypeCode;
                entity.MinutesCountAfterFactor = entity.MinutesCount * overTimeType.Factor;
                entity.HoursCountAfterFactor = entity.HoursCount * overTimeType.Factor;
                // The hour's price is the basic salary over the month's working days and the day's hours.
                var salaryForHour = _unitOfWork.EmployeeRepo.GetEmployeeBasicSalary(employeeCode)
                                    / Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFMonthelyWorkingDays"))
                                    / Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("WFDailyWorkingHours"));
                entity.Cost = Math.Round(entity.HoursCountAfterFactor.GetValueOrDefault() * salaryForHour.GetValueOrDefault(), 2);
                entity.CostCenter ??= _unitOfWork.EmployeeRepo.GetEmployeeCostCenter(employeeCode);
                entity.WfOverTimeRequestSignatures = BuildSignatures(entity, employeeReceivers);

                if (isAdd)
                {
                    entity.OverTimeRequestId = 0;
                    _unitOfWork.OverTimeRequestRepo.Add(entity);
                }
                else
                {
                    var stored = _unitOfWork.OverTimeRequestRepo.GetWithOutSigById(entity.OverTimeRequestId) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
                    var signatures = _unitOfWork.OverTimeRequestRepo.GetById(entity.OverTimeRequestId).WfOverTimeRequestSignatures;
                    if (signatures.Any(s => s.Approved == (byte)EmployeeRequestApprovalEnum.Approval || s.Approved == (byte)EmployeeRequestApprovalEnum.Rejected)
                        || stored.RecordAddBy != overTimeRequest.ModifiedBy.GetValueOrDefault(overTimeRequest.RecordAddBy))
                        throw new CustomException(WorkflowCommonRes.MsgCantEditRequestHaveAction);
                    entity.RecordAddBy = stored.RecordAddBy;
                    entity.RecordAddDate = stored.RecordAddDate;
                    _unitOfWork.OverTimeRequestRepo.Edit(entity);
                }
                _unitOfWork.Commit();
                overTimeRequest.OverTimeRequestId = entity.OverTimeRequestId;
                overTimeRequestIds.Add(entity.OverTimeRequestId);
                loggedData.Add(new AuditDataModel { TableName = "WF_OverTimeRequest", KeyValue = entity.OverTimeRequestId.ToString(), Action = isAdd ? "Add" : "Edit", ActionBy = overTimeRequest.ModifiedBy ?? overTimeRequest.RecordAddBy, ActionDate = DateTime.Now });
            }
        }

        /// <summary>
        /// One signature per step of the request's track, for the approver the step names
        /// relative to the employee: the first is the current one (Turn 0), the others wait
        /// (Turn 2). A skippable step without an active approver drops out; another one stops the
        /// save. The first approver is added to the receivers.
        /// </summary>
        private List<OverTimeRequestSignature> BuildSignatures(OverTimeRequest entity, List<EmployeeDto> employeeReceivers)
        {
            var track = _unitOfWork.TrackRepo.GetById(entity.TrackCode);
            var signatures = new List<OverTimeRequestSignature>();
            foreach (var step in track.WfTrackDetails.OrderBy(p => p.StepNumber))
            {
                var employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(entity.EmployeeId, step.UserTypeId, step.UserId);
                var approver = GetEmployeeByUserType(employeeType, step.UserTypeId, step.UserId);
                if (approver == null || approver.UserId == 0 || approver.Active == 0)
                {
                    if (step.Skippable)
                        continue;
                    if (approver == null || approver.UserId == 0)
                        throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(step.UserTypeId)));
                    throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(approver.UserId), GetUserTypeName(step.UserTypeId)));
                }
                if (track.IgnoreDuplicateUser && signatures.Any(p => p.UserId == approver.UserId))
                    continue;
                if (!signatures.Any())
                    employeeReceivers.Add(approver);
                signatures.Add(new OverTimeRequestSignature
                {
                    UserId = approver.UserId,
                    StepNumber = signatures.Count + 1,
                    Turn = (byte)(signatures.Any() ? 2 : 0),
                    Approved = (byte)EmployeeRequestApprovalEnum.Pending
                });
            }
            return signatures;
        }

        /// <summary>
        /// Mails the first approvers about a new or changed request, when mail is on: the template
        /// of the code for the employee's level, rendered with the request's fields.
        /// </summary>
        private void SendMail(OverTimeRequestDto overTimeRequest, int actionBy, List<EmployeeDto> employeeReceivers, EmailTemplateCodes emailTemplateCode)
        {
            if (!SendMailData.IsSendMail)
                return;
            var employee = _unitOfWork.EmployeeRepo.GetEmployeeInfo(overTimeRequest.EmployeeId, AppConfiguration.CurrentLanguage);
            var fields = GetTemplateFields(string.Empty, overTimeRequest, employeeReceivers, employee, _unitOfWork.SecurityUserRepo.GetById(actionBy), null);
            var template = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, employee?.LevelCode ?? 0, (int)RequestTypeEnum.OverTimeRequest);
            SendMailToReceivers(employeeReceivers, template, fields, RequestType.OverTimeRequest, overTimeRequest.TrackCode, (int)overTimeRequest.OverTimeRequestId.GetValueOrDefault(), actionBy);
        }

        /// <summary>
        /// The overtime type of a time range by the configured method: 1 by the start hour's band,
        /// 2 by the open-law split of morning and evening, otherwise by the start time. With
        /// throwIfNotFound a range that no type covers stops the caller; without it an empty type
        /// comes back.
        /// </summary>
        protected OverTimeTypeDto GetOverTimeFactor(int employeeId, DateTime requestDate, TimeSpan timeFrom, TimeSpan timeTo, bool isNextDay, int methodOFCalculateOvertime, bool throwIfNotFound = false)
        {
            var overTimeType = methodOFCalculateOvertime switch
            {
                1 => _unitOfWork.OverTimeTypeRepo.GetOvertimeTypeByHour(timeFrom, timeTo),
                2 => _unitOfWork.OverTimeTypeRepo.GetOvertimeTypeOpenLaw(timeFrom, timeTo),
                _ => _unitOfWork.OverTimeTypeRepo.GetOvertimeTypeByTimeFrom(timeFrom)
            };
            if (overTimeType == null && throwIfNotFound)
                throw new CustomException(OverTimeRequestRes.MsgOverTimeTypeNotFound);
            return overTimeType == null ? new OverTimeTypeDto() : _mapper.Map<OverTimeTypeDto>(overTimeType);
        }

        /// <summary>
        /// The call-outs of an employee's day: the payroll's unused punches
        /// (TimeCheckInOutPureData), each check-in paired with the check-out after it.
        /// </summary>
        private List<CallOutOvertimeDto> GetCallOutOvertimeFromPureData(int employeeId, DateTime requestDate)
        {
            var punches = DapperDataLayer.Query<CallOutPunch>(ConnectionManager.PayrollConnectionString,
                "SELECT SerialAuto, MyTime, InOut FROM TimeCheckInOutPureData WHERE EmployeeCode = @employeeId AND MyDate = @requestDate AND (Ignored IS NULL OR Ignored = @ignored) ORDER BY MyTime",
                new Dictionary<string, object> { { "employeeId", employeeId }, { "requestDate", requestDate.Date }, { "ignored", false } }).ToList();
            var callOuts = new List<CallOutOvertimeDto>();
            for (int i = 0; i < punches.Count - 1; i++)
            {
                if (punches[i].InOut == "I" && punches[i + 1].InOut == "O")
                {
                    callOuts.Add(new CallOutOvertimeDto { CallOutId = punches[i].SerialAuto, TimeCheckInPureDataId = punches[i].SerialAuto, TimeCheckOutPureDataId = punches[i + 1].SerialAuto, TimeIn = punches[i].MyTime, TimeOut = punches[i + 1].MyTime });
                    i++;
                }
            }
            return callOuts;
        }

        private class CallOutPunch
        {
            public long SerialAuto { get; set; }
            public string MyTime { get; set; }
            public string InOut { get; set; }
        }

        /// <summary>
        /// The requests of an uploaded sheet: from the second row on, employee code, date, from
        /// time, to time and reason (columns A to E). A row with a missing or unreadable value, or
        /// an unknown employee, is recorded as an error and left out.
        /// </summary>
        private List<OverTimeRequestDto> ValidateUploadFile(ExcelWorksheet worksheet, List<EmployeeBasicSalaryDto> employeeBasicSalaryList, int actionBy,
            ref Dictionary<string, OverTimeRequestEmployeeErrorDto> errors)
        {
            var requests = new List<OverTimeRequestDto>();
            int lastRow = worksheet.Dimension?.End.Row ?? 0;
            for (int row = 2; row <= lastRow; row++)
            {
                var employeeText = worksheet.Cells[row, 1].Text?.Trim();
                if (string.IsNullOrEmpty(employeeText))
                    continue;
                DateTime? requestDate = ReadDate(worksheet.Cells[row, 2].Value);
                bool valid = int.TryParse(employeeText, out int employeeId) & requestDate != null
                             & TimeSpan.TryParse(worksheet.Cells[row, 3].Text, out var timeFrom) & TimeSpan.TryParse(worksheet.Cells[row, 4].Text, out var timeTo);
                string error = !valid ? OverTimeRequestRes.MsgUploadRowNotValid
                    : _unitOfWork.EmployeeRepo.GetEmployeeInfo(employeeId, AppConfiguration.CurrentLanguage) == null ? OverTimeRequestRes.MsgUploadEmployeeNotExist
                    : null;
                if (error != null)
                {
                    AddUploadErrorsForEmp(new OverTimeRequestEmployeeErrorDto { EmployeeId = employeeText, RequestDate = requestDate.GetValueOrDefault(), ErrorMsg = error }, ref errors);
                    continue;
                }
                requests.Add(new OverTimeRequestDto
                {
                    EmployeeId = employeeId,
                    RequestDate = requestDate.Value.Date,
                    TimeFrom = timeFrom,
                    TimeTo = timeTo,
                    IsNextDay = timeTo < timeFrom,
                    RequestReason = worksheet.Cells[row, 5].Text,
                    RecordAddBy = actionBy,
                    RecordAddDate = DateTime.Now,
                    MainType = (byte)EmployeeRequestApprovalEnum.Pending,
                    SalaryForHour = employeeBasicSalaryList.Where(p => p.EmployeeCode == employeeId).Select(p => (double?)p.Amount).FirstOrDefault()
                });
            }
            return requests;
        }

        private static DateTime? ReadDate(object value)
        {
            if (value is DateTime date)
                return date;
            if (value is double oaDate)
                return DateTime.FromOADate(oaDate);
            return DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed) ? parsed : null;
        }

        /// <summary>
        /// Records an error of the upload under the employee and day; a second error of the same
        /// row is added to the first one's message.
        /// </summary>
        private void AddUploadErrorsForEmp(OverTimeRequestEmployeeErrorDto error, ref Dictionary<string, OverTimeRequestEmployeeErrorDto> errors)
        {
            string key = $"{error.EmployeeId}_{error.RequestDate:yyyy-MM-dd}";
            if (errors.TryGetValue(key, out var existing))
                existing.ErrorMsg += " " + error.ErrorMsg;
            else
                errors.Add(key, error);
        }
    }
}
