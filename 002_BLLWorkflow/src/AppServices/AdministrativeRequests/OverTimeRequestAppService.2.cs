/*
 * Reads, deletes and saves overtime requests, using the shared `_unitOfWork` repositories and
 * `_mapper`. GetDetails loads one request and builds a display DTO with names in the current
 * language, hiding the cost unless the caller may see it. Remove deletes a request only if no
 * signer has acted on it and the caller created it, commits, then mails the first signer.
 * SaveOverTimeRequest checks privileges and configuration rules, then saves one request, one
 * request with a detail row per day, or one request per day. It collects the saved ids and mail
 * receivers, which the attachment and notification steps after it then use.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.AdministrativeRequests.Resource;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Resource;
using SST.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BLL.Workflow.Helper.ORU;
using SST.Firebase;
using Logging;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    public partial class OverTimeRequestAppService : WFCommonRequestFunctions, IOverTimeRequestAppService, ILogData, ISendMailData
    {
        #region Get
        /// <summary>
        /// Throws NotExistException when the id is unknown; actionBy is used only to decide whether
        /// the cost is shown.
        /// </summary>
        public async Task<OverTimeRequestDto> GetDetails(long id, int actionBy)
        {
            var overTimeEntity = _unitOfWork.OverTimeRequestRepo.GetDetails(id);
            if (overTimeEntity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            // A null overtime type code becomes 0 through GetValueOrDefault, and that id is then
            // used for the lookup.
            var overtimeType = _unitOfWork.OverTimeTypeRepo.GetById(overTimeEntity.OvertimeTypeCode.GetValueOrDefault());

            // The DependOn and effect codes are turned into display names through the lookup lists
            // below.
            var lookup = GetOvertimeDependOnType(overTimeEntity.DependOn);
            var allowanceType = GetAllowanceType(overTimeEntity.OvertimeEffectCode.GetValueOrDefault());

            EmployeeInfo employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(overTimeEntity.EmployeeId,
                ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            var empData = _mapper.Map<EmployeeInfoOutPutDto>(employeeInfo);
            var overTimeData = _mapper.Map<OverTimeRequestDto>(overTimeEntity);

            // The HR approval status row is loaded by id so that its Arabic or English name can be
            // chosen below.
            var HRApprovalName = _unitOfWork.WfCommenRepo.GetRequestStatusById(overTimeEntity.HRApproval);
            // Cost is visible only when both checks pass: the caller has full options over this
            // employee, and the configuration key WFCanShowCost converts to true.
            bool canShowCost = _unitOfWork.WfCommenRepo.CheckEmployeeFullOptionByUserCode(actionBy, overTimeEntity.EmployeeId) && Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString("WFCanShowCost")));
            // Names are chosen by CurrentLanguage, with Arabic fields used only when it is Arabic.
            // HaveAnyApproval is true as soon as any signature has Approved equal to 1 or 2.
            OverTimeRequestDto overTimeRequest = new OverTimeRequestDto
            {
                EmployeeId = overTimeEntity.EmployeeId,
                OverTimeRequestId = overTimeEntity.OverTimeRequestId,
                EmployeeName = empData.Name,
                PositionName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? empData.PositionNameAr : empData.PositionName,
                SectionName = empData.SectionName,
                DepartmentName = empData.DepartmentName,
                RequestDate = overTimeEntity.RequestDate,
                RequestDateHijri = overTimeEntity.RequestDateHijri,
                RequestDateTo = overTimeEntity.RequestDateTo,
                RequestDateToHijri = overTimeEntity.RequestDateToHijri,
                IsOverloadBudgetTrack = overTimeEntity.TrackCodeNavigation.IsOverloadBudget,
                HaveAnyApproval = overTimeEntity.WfOverTimeRequestSignatures.Any(s => s.Approved == 1 || s.Approved == 2),
                RecordAddBy = overTimeEntity.RecordAddBy,
                MainType = overTimeEntity.MainType,
                MinutesCount = overTimeEntity.MinutesCount,
                HoursCount = overTimeEntity.HoursCount ?? 0,
                RequestReason = overTimeEntity.RequestReason,
                AddByName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? overTimeEntity.CreatedByNavigation.Arabic_Name : overTimeEntity.CreatedByNavigation.Name,
                RecordAddDate = overTimeEntity.RecordAddDate,
                DepartmentApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? overTimeEntity.WfRequestStatus.RequestStatusName : overTimeEntity.WfRequestStatus.RequestStatusNameEn,
                HRApprovalName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? HRApprovalName.RequestStatusName : HRApprovalName.RequestStatusNameEn,
                HRApprovalComment = overTimeEntity.HRApprovalComment,
                TimeFrom = overTimeEntity.TimeFrom ?? default,
                TimeTo = overTimeEntity.TimeTo ?? default,
                OverTimeTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? overtimeType.Arabic_Name : overtimeType.Name,
                OvertimeTypeCode = overTimeEntity.OvertimeTypeCode ?? default,
                MinutesCountAfterFactor = overTimeEntity.MinutesCountAfterFactor ?? default,
                HoursCountAfterFactor = overTimeEntity.HoursCountAfterFactor ?? default,
                // get Cost to show in case user hav Full Options
                Cost = canShowCost ? overTimeEntity.Cost ?? default : 0,
                CostCenter = overTimeEntity.CostCenter,
                OvertimeEffectCode = overTimeEntity.OvertimeEffectCode ?? default,
                FileName = overTimeEntity.FileName,
                OvertimeDependOnName = lookup,
                OvertimeEffectName = allowanceType,
                PermissionRequestId = overTimeEntity.PermissionRequestId,
                CanShowCost = canShowCost,
            };
            return overTimeRequest;
        }

        /// <summary>
        /// Takes the LookupName of the first entry whose code matches, so the code is expected to
        /// exist in the depend-on lookup list.
        /// </summary>
        public string GetOvertimeDependOnType(int lookupCode)
        {

            var type = LookupResources.GetOvertimeDependOnType().Where(p => p.LookupCode == lookupCode).FirstOrDefault();
            return type.LookupName;

        }
        /// <summary>
        /// Resolves the code the same way against the allowance-type lookup list.
        /// </summary>
        public string GetAllowanceType(int lookupCode)
        {

            var type = LookupResources.GetAllowanceType().Where(p => p.LookupCode == lookupCode).FirstOrDefault();
            return type.LookupName;

        }
        /// <summary>
        /// Unlike GetDetails, this maps the whole entity straight through AutoMapper, with no
        /// localized names and no cost hiding.
        /// </summary>
        public async Task<OverTimeRequestDto> GetById(long id)
        {
            var overTimeEntity = _unitOfWork.OverTimeRequestRepo.GetById(id);
            if (overTimeEntity == null)
            {
                throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            }
            return _mapper.Map<OverTimeRequestDto>(overTimeEntity);
        }
        /// <summary>
        /// The `is var` pattern binds the repository result and null-checks it within one
        /// expression, and throws NotExistException when it is null.
        /// </summary>
        public OverTimeRequestDto GetWithOutSigById(long id)
        => _unitOfWork.OverTimeRequestRepo.GetWithOutSigById(id) is var overTimeEntity && overTimeEntity != null ?
        _mapper.Map<OverTimeRequestDto>(overTimeEntity) : throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
        #endregion
        #region Remove
        /// <summary>
        /// Returns the result of Commit. The deletion mail is sent only after the commit, so no
        /// mail goes out if saving fails.
        /// </summary>
        public int Remove(long id, int actionBy)
        {
            // Hands this service's log data to the unit of work so that the deletion is audited.
            _unitOfWork.LogData = LogData;

            var overTimeEntity = _unitOfWork.OverTimeRequestRepo.GetById(id) ?? throw new NotExistException(ValidationMessageRes.MsgRequestNotExist);
            // Deletion is refused if any signature is approved or rejected (Approved 1 or 2), or
            // if the caller is not the one who added the request.
            if (overTimeEntity.WfOverTimeRequestSignatures.Any(s => s.Approved == 1 || s.Approved == 2) || overTimeEntity.RecordAddBy != actionBy)
            {
                throw new ConflictException(WorkflowCommonRes.MsgCantDeleteRequestHaveAction);
            }
            _unitOfWork.OverTimeRequestRepo.Remove(overTimeEntity);
            var response = _unitOfWork.Commit();
            // Notification
            SendMailForDeletedRequest(actionBy, overTimeEntity);
            return response;

        }

        /// <summary>
        /// The only receiver is the employee linked to the user on the request's first signature,
        /// and the request owner's data fills the mail body.
        /// </summary>
        private void SendMailForDeletedRequest(int actionBy, OverTimeRequest entity)
        {

            var employeeReceivers = new List<EmployeeDto>();
            var maneger = _mapper.Map<EmployeeDto>(_unitOfWork.SecurityUserRepo.GetEmployeeByUserCode(entity.WfOverTimeRequestSignatures.FirstOrDefault().UserId));
            var requestOwner = _unitOfWork.EmployeeRepo.GetEmployeeInfo(entity.EmployeeId, ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            employeeReceivers.Add(maneger);
            // The request type fetched by the fixed id 3 supplies the Arabic and English type
            // names for the mail.
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType(3);

            var mappedRequestType = _mapper.Map<WfRequestTypeDto>(requestType);

            DataToSendToForDeletedRequest data = new DataToSendToForDeletedRequest()
            {
                RequestTypeNameEn = mappedRequestType.RequestTypeNameEn,
                RequestTypeName = mappedRequestType.RequestTypeName,
                trackCode = entity.TrackCode,
                RequestTypeId = (int)EnWfRequestType.OverTimeRequest,
                RequestDate = entity.RecordAddDate,
                DepartmentName = requestOwner.DepartmentName,
                DepartmentNameAr = requestOwner.DepartmentNameAr,
                SectionNameAr = requestOwner.SectionNameAr,
                SectionName = requestOwner.SectionName,
                PositionNameAr = requestOwner.PositionNameAr,
                PositionName = requestOwner.PositionName,
                EmployeeName = requestOwner.English_Name,
                EmployeeNameAr = requestOwner.Arabic_Name,
                EmployeeCode = requestOwner.EmployeeCode.ToString(),
            };
            // The mail is sent with the CancelAdministrativeRequest template.
            DeletedRequestSendMail(data, actionBy, employeeReceivers, EmailTemplateCodes.CancelAdministrativeRequest);

        }

        #endregion
        #region Save
        /// <summary>
        /// The record creator (RecordAddBy) is treated as the acting user. Any failure inside the
        /// try is rethrown as a CustomException that keeps only the message.
        /// </summary>
        public async Task SaveOverTimeRequest(OverTimeRequestDto overTimeRequest, long id = 0)
        {
            _unitOfWork.LogData = LogData;

            var actionBy = overTimeRequest.RecordAddBy;
            // Add Mode
            var isAdd = overTimeRequest.OverTimeRequestId == null;
            var employeeReceivers = new List<EmployeeDto>();
            var overTimeRequestIds = new List<long>();

            try
            {
                var employeeCodes = new List<int>();
                if (!string.IsNullOrEmpty(overTimeRequest.EmployeeCodes))
                {
                    // A comma-separated list such as "12,15" gives the codes [12, 15]. Text that
                    // is not a number makes int.Parse throw, and that exception is wrapped by the
                    // catch below.
                    employeeCodes = overTimeRequest.EmployeeCodes.Split(',').Select(int.Parse).ToList();
                }
                else
                {
                    employeeCodes.Add(overTimeRequest.EmployeeId);
                }

                // Every target employee must pass the privilege check for the creator in the
                // current country before anything is saved.
                if (!_unitOfWork.WfCommenRepo.CheckEmployeePrivilageRequest(overTimeRequest.RecordAddBy,
                                                                            employeeCodes,
                                                                            ApplicationContext.ConnectionManager.CountryCode))
                {
                    throw new CustomException(WorkflowCommonRes.MsgCantAddRequestForThisEmployee);
                }

                var loggedData = new List<AuditDataModel>();
                var overTimeConfig = GetOverTimeRequestConfigParameter();


                // Only a null reason is rejected here; an empty string passes this check.
                if (overTimeConfig.WfOverTimeRequestCommentMandatory && overTimeRequest.RequestReason == null)
                {
                    throw new CustomException(ValidationMessageRes.CommentRequired);
                }

                var displayOVerTimeToDate = overTimeConfig.WFDisplayOverTimeRequestToDate;
                // When the to-date is hidden, the range is reduced to a single day by copying the
                // from-date and its Hijri form.
                if (!displayOVerTimeToDate)
                {
                    overTimeRequest.RequestDateTo = overTimeRequest.RequestDate;
                    overTimeRequest.RequestDateToHijri = overTimeRequest.RequestDateHijri;
                }

                // If validation returns false, nothing is saved, but the audit write and the steps
                // after the try still run.
                if (ValidateOverTimeRequest(overTimeRequest, overTimeConfig))
                {
                    overTimeRequest.RequesStatus = (byte)EnWfRequestStatus.Pending;

                    if (overTimeRequest.OvertimeEffectCode == null)
                        overTimeRequest.OvertimeEffectCode = 0;


                    // Missing Hijri dates are filled from the Gregorian dates before saving.
                    if (string.IsNullOrEmpty(overTimeRequest.AddDateHijri))
                        overTimeRequest.AddDateHijri = DateUtilities.ConvertDateToHijri(overTimeRequest.RecordAddDate, 0);
                    if (string.IsNullOrEmpty(overTimeRequest.RequestDateHijri))
                        overTimeRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(overTimeRequest.RequestDate, 0);

                    if (!displayOVerTimeToDate)
                    {
                        SaveRequest(overTimeRequest, employeeReceivers, loggedData, overTimeConfig, overTimeRequestIds);
                    }
                    else
                    {

                        // This branch saves a single request with one detail row for each day,
                        // both ends included. For example, a range from the 1st to the 3rd gives
                        // three rows. In add mode each row gets OverTimeRequestId 0.
                        if (displayOVerTimeToDate && !overTimeConfig.OverTimeFinalRequired)
                        {
                            if (overTimeRequest.RequestDateTo == null)
                                throw new CustomException(OverTimeRequestRes.OverTimeDateToRequired);
                            if (string.IsNullOrEmpty(overTimeRequest.RequestDateToHijri))
                                overTimeRequest.RequestDateToHijri = DateUtilities.ConvertDateToHijri(overTimeRequest.RequestDateTo.GetValueOrDefault(), 0);

                            for (var dt = overTimeRequest.RequestDate; dt <= overTimeRequest.RequestDateTo; dt = dt.AddDays(1))
                            {
                                // The detail list is created only when it is null, so any rows
                                // already present are kept and the new ones are added after them.
                                if (overTimeRequest.WfOverTimeRequestDetails == null)
                                {
                                    overTimeRequest.WfOverTimeRequestDetails = new List<OverTimeRequestDetailsDto>();
                                }
                                var overTimeRequestDetailsDto = new OverTimeRequestDetailsDto();
                                overTimeRequestDetailsDto.OverTimeRequestId = overTimeRequest.OverTimeRequestId.GetValueOrDefault();
                                overTimeRequestDetailsDto.RequestDetailDate = dt;
                                overTimeRequest.WfOverTimeRequestDetails.Add(overTimeRequestDetailsDto);
                            }
                            SaveRequest(overTimeRequest, employeeReceivers, loggedData, overTimeConfig, overTimeRequestIds);
                        }
                        else if (overTimeConfig.WFDisplayOverTimeRequestToDate && overTimeConfig.OverTimeFinalRequired)
                        {
                            // The end date is copied first because the loop overwrites
                            // RequestDateTo with dt; without the copy, the loop would stop after
                            // the first day.
                            var requestDateTo = overTimeRequest.RequestDateTo;
                            for (var dt = overTimeRequest.RequestDate; dt <= requestDateTo; dt = dt.AddDays(1))
                            {
                                // In add mode the id is cleared on every pass, so each day is
                                // saved as a new add rather than under the previous day's id.
                                if (isAdd)
                                    overTimeRequest.OverTimeRequestId = default;
                                // The same DTO is changed in place for each day, so that day
                                // becomes both the start and the end date before SaveRequest is
                                // called.
                                overTimeRequest.RequestDate = dt;
                                overTimeRequest.RequestDateHijri = DateUtilities.ConvertDateToHijri(dt, 0);
                                overTimeRequest.RequestDateTo = dt;
                                overTimeRequest.RequestDateToHijri = DateUtilities.ConvertDateToHijri(dt, 0);
                                SaveRequest(overTimeRequest, employeeReceivers, loggedData, overTimeConfig, overTimeRequestIds);
                            }

                        }


                    }

                }


                // Audit entries collected across all SaveRequest calls are written together in one
                // call.
                _unitOfWork.LogSaveChangesData(loggedData);
            }
            catch (Exception ex)
            {

                throw new CustomException(ex.Message.ToString());
            }

            // Upload Attachment
            if (overTimeRequest.FileName != null)
            {
                // Every saved request receives the same file name. Only the last id sends a
                // notification; for ids [10, 11, 12], only 12 does.
                foreach (var Id in overTimeRequestIds)
                {
                    var requestsFilesDtos = new List<RequestsFileDto>();
                    requestsFilesDtos.Add(new RequestsFileDto { FileName = overTimeRequest.FileName });
                    bool sendnotification = Id == overTimeRequestIds.Last();

                    SaveAttachmentListFiles(requestsFilesDtos, Id, (int)RequestType.OverTimeRequest, sendnotification);
                }

            }
            // Notification
            if (!overTimeRequest.AddRequestFromExcell)
            {
                // Requests added from an Excel import skip this mail, which goes to the receivers
                // gathered during saving, using the OverTimeRequest template.
                SendMail(overTimeRequest, actionBy, employeeReceivers, EmailTemplateCodes.OverTimeRequest);
            }
        }
        #endregion

    }
}
