/*
 * Saves combined vacation requests, either passed in directly or built from a mission request, for
 * one employee or for a comma-separated list of employees. SaveVacationRequestFromMission turns a
 * mission into a single-detail request and hands it to SaveVacationRequest. SaveVacationRequest
 * validates and resolves a track for each employee through CheckValidation and
 * CheckCombinedVacationDetails, then maps the result into a per-employee copy before any write.
 * All employees' rows, files, signatures and commits run inside one TransactionScope. Audit
 * logging, deletion of source attachment files and the emails and mobile notifications in
 * SendEmailAndFirebaseNotif happen only after that scope completes.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AttendanceRequests;
using BLL.Workflow.AppServices.Reports;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.ResignationAndTransfer;
using DAL.Workflow.IRepositories;
using DAL.Workflow.IRepositories.DelegationManagement;
using DAL.Workflow.IRepositories.RequestTransfer;
using DAL.Workflow.IRepositories.VacationMix;
using DAL.Workflow.IRepositories.VacFollowUp;
using DAL.Workflow.RepositoryAggregates;
using Logging;
using FirebaseSender.DAL;
using FirebaseSender.DAL.Repositories._Base;
using FirebaseSender.Services._Base;
using FirebaseSender.Services.FCM;
using Microsoft.Extensions.Configuration;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.AttendanceRequests.Resource;
using Models.Workflow.Resource;
using Newtonsoft.Json;
using RazorEngine;
using RazorEngine.Templating;
using DALTATO.Exceptions;
using DALTATO.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Transactions;
using static BLL.Workflow.Constants.EnumsData;
using DAL.Workflow.AttendanceAppDbContext.Entities;
using FirebaseSender.Domains.Notifications;

namespace BLL.Workflow.AppServices.AttendanceRequests
{
    public partial class CombinedVacationRequestAppService : WFCommonRequestFunctions, ICombinedVacationRequestAppService
    {
        /// <summary>
        /// Edits the existing combined request when MissionRequestId is set, otherwise builds a new
        /// one; both paths end in SaveVacationRequest, so all its validation and notification steps
        /// apply to missions too.
        /// </summary>
        public async Task SaveVacationRequestFromMission(MissionRequestDto model)
        {

            _unitOfWork.LogData = LogData;
            // The mission place supplies the vacation type written into the single detail row
            // through its VacationCode.
            var missionPlace = _unitOfWork.MissionPlaceRepo.GetById(model.MissionPlaceCode);
            // Inclusive day count: from the 1st to the 3rd gives a TimeSpan of 2 days, plus 1, so
            // 3; the result is later cast to byte, which in an unchecked context keeps only the
            // low 8 bits, so counts must stay within 0 to 255.
            int daysCount = (model.VacToDate ?? new DateTime()).Subtract(model.VacFromDate.GetValueOrDefault()).Days + 1;
            // Edit path: the stored request is reloaded and its header is overwritten from the
            // mission model.
            if (model.MissionRequestId.HasValue)
            {
                var result = await GetById(model.MissionRequestId.GetValueOrDefault());
                result.ModifiedBy = model.ModifiedBy;
                result.ModificationDate = model.ModificationDate;
                result.FromDate = model.VacFromDate;
                result.ToDate = model.VacToDate;
                result.MissionPlaceCode = model.MissionPlaceCode;
                result.Comment = model.Comment;
                result.EmployeeId = model.EmployeeId;
                result.IsMissionRequest = true;
                // Only the first detail row is updated, so the loaded request must already hold at
                // least one detail.
                result.CombinedVacationsRequestDetails[0].FromDate = model.VacFromDate.GetValueOrDefault();
                result.CombinedVacationsRequestDetails[0].ToDate = model.VacToDate.GetValueOrDefault();
                result.CombinedVacationsRequestDetails[0].MissionPlaceCode = model.MissionPlaceCode;
                result.CombinedVacationsRequestDetails[0].VacationTypeId = missionPlace.VacationCode.GetValueOrDefault();
                result.CombinedVacationsRequestDetails[0].DaysCount = (byte)daysCount;
                result.CombinedVacationsRequestDetails[0].EffectDaysCount = (byte)daysCount;
                // SaveVacationRequest treats this as an edit only when the reloaded UnitNumber is
                // non-zero, because it derives isAdd from UnitNumber == 0.
                await SaveVacationRequest(result);
                return;
            }

            // New path: one detail row spans the whole mission period, and DaysCount and
            // EffectDaysCount are both the inclusive count computed above.
            List<CombinedVacationsRequestDetailDto> vacationLst = new List<CombinedVacationsRequestDetailDto> {
                new CombinedVacationsRequestDetailDto {
                FromDate=model.VacFromDate.GetValueOrDefault(),
            ToDate=model.VacToDate.GetValueOrDefault(),
            MissionPlaceCode=model.MissionPlaceCode,
            VacationTypeId= missionPlace.VacationCode.GetValueOrDefault(),
            DaysCount=(byte)daysCount,
            EffectDaysCount=(byte)daysCount}
            };
            // UnitNumber is not assigned here, so SaveVacationRequest's add-versus-edit test sees
            // the DTO's default value; AddDateHijri is filled later from AddDate when empty.
            CombinedVacationRequestDto combinedVacationRequestDto = new CombinedVacationRequestDto
            {
                AddBy = model.AddBy,
                AddDate = model.AddDate,
                ModifiedBy = model.ModifiedBy,
                FromDate = model.VacFromDate,
                ToDate = model.VacToDate,
                MissionPlaceCode = model.MissionPlaceCode,
                Comment = model.Comment,
                CombinedVacationsRequestDetails = vacationLst,
                EmployeeId = model.EmployeeId,
                IsMissionRequest = true
            };

            await SaveVacationRequest(combinedVacationRequestDto);
        }

        /// <summary>
        /// Returns the unit number reported by the last Add or Edit call across all employees and
        /// details, or 0 if no detail row was processed.
        /// </summary>
        public async Task<double> SaveVacationRequest(CombinedVacationRequestDto combinedVacationRequest)
        {

            _unitOfWork.LogData = LogData;
            // Overwritten for every saved detail, so with several employees only the last one's
            // unit number comes back to the caller.
            double unitNumber = 0;
            try
            {
                // Uses the earliest detail FromDate for the closing check; Min throws on an empty
                // detail list, and that exception is caught below and rethrown as CustomException.
                ValidateClosingRequest(RequestTypes.CombinedVacationsRequest, combinedVacationRequest.CombinedVacationsRequestDetails.Min(p => p.FromDate), combinedVacationRequest.AddBy);
                var configParameterValue = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.WF_FollowUpRequests)));

                // With follow-up requests enabled, a salary advance request without a disclaimer
                // gets one by default, dated the day before the first detail's FromDate: a detail
                // starting 10 March gives a signature date of 9 March plus its Hijri form.
                if ((combinedVacationRequest.SalaryAdvanceRequired && !combinedVacationRequest.IsHaveDisclaimer) && configParameterValue)

                {
                    combinedVacationRequest.IsHaveDisclaimer = true;
                    var date = combinedVacationRequest.CombinedVacationsRequestDetails.Select(x => x.FromDate).FirstOrDefault();
                    combinedVacationRequest.DisclaimerSignatureDate = date.AddDays(-1);
                    combinedVacationRequest.DisclaimerSignatureDateHijri = combinedVacationRequest.DisclaimerSignatureDate.Value.ConvertDateToHijri();
                }
                var employeeCodes = new List<int>();
                if (!String.IsNullOrEmpty(combinedVacationRequest.EmployeeCodes))
                {
                    // "5,7,9" becomes [5, 7, 9]; an empty segment such as "5,,7" or a non-numeric
                    // code makes int.Parse throw, which aborts the whole save.
                    employeeCodes = combinedVacationRequest.EmployeeCodes.Split(',').Select(int.Parse).ToList();
                }
                else
                {
                    employeeCodes.Add(combinedVacationRequest.EmployeeId);
                }
                // Add versus edit is decided once for the whole batch, so every employee in a bulk
                // request follows the same path.
                var isAdd = combinedVacationRequest.UnitNumber == 0;
                if (String.IsNullOrEmpty(combinedVacationRequest.AddDateHijri))
                {
                    combinedVacationRequest.AddDateHijri = combinedVacationRequest.AddDate.ConvertDateToHijri();
                }
                // The acting employee is AddBy on add and ModifiedBy on edit; a null value becomes
                // 0 for the privilege lookup.
                var addorEditByEmployee = isAdd ? combinedVacationRequest.AddBy : combinedVacationRequest.ModifiedBy;
                var accessToProvideVacationWorkflowAtAnyTime = _unitOfWork.WfCommenRepo.CheckAuthorization(addorEditByEmployee.GetValueOrDefault(), PrivilegeCodes.ContinuingVacationChangeWorkFlow);

                // This flag lets CheckCombinedVacationDetails skip the per-detail request-date
                // window check.
                combinedVacationRequest.ProvideWorkflowAtAnyTime = accessToProvideVacationWorkflowAtAnyTime;
                var confighideReplacementEmployee = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.Wf_HideReplacementEmployee)));
                List<CombinedVacationRequestDto> combindVacationLst = new List<CombinedVacationRequestDto>();
                // The same DTO instance is validated for each employee in turn; changes from one
                // iteration, such as a resolved TrackCode, carry into the next unless reset.
                foreach (var employeeId in employeeCodes)
                {
                    combinedVacationRequest.EmployeeId = employeeId;
                    // A bulk request always re-resolves the track per employee by clearing
                    // TrackCode, while a single-employee request keeps any track it was given.
                    if (!string.IsNullOrEmpty(combinedVacationRequest.EmployeeCodes) || combinedVacationRequest.TrackCode == 0)
                        combinedVacationRequest.TrackCode = 0;
                    CheckValidation(combinedVacationRequest, isAdd, confighideReplacementEmployee);

                    CheckCombinedVacationDetails(combinedVacationRequest, isAdd, confighideReplacementEmployee);
                    CombinedVacationRequestDto empVacationRequest = new CombinedVacationRequestDto();
                    // The mapped result is taken after validation, so the entry saved for this
                    // employee carries the track and details resolved for it.
                    empVacationRequest = _mapper.Map<CombinedVacationRequestDto, CombinedVacationRequestDto>(combinedVacationRequest);
                    combindVacationLst.Add(empVacationRequest);
                }
                // The privilege check covers all listed employees at once and runs before the
                // transaction, so a refusal writes nothing.
                if (!_unitOfWork.WfCommenRepo.CheckEmployeePrivilageRequest(combinedVacationRequest.AddBy, employeeCodes, ConnectionManager.CountryCode,
                    (int)RequestEmpResponseType.Employee))
                {
                    throw new CustomException(WorkflowCommonRes.MsgCantAddRequestForThisEmployee);
                }
                // When replacement approval is on, requests with a replacement employee go through
                // SaveReplacementEmployee instead of SaveSignatures.
                var sendingreplacemsg = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.WFReplacementApprove)));
                var auditList = new List<AuditDataModel>();
                List<EmployeeSendEmailModel> toMailingListEmployee = new List<EmployeeSendEmailModel>();
                // ReadCommitted with the maximum timeout; async flow is enabled so the ambient
                // transaction follows the awaits inside it. If any step throws, the scope is
                // disposed without Complete and the ambient transaction is rolled back.
                using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required,
                           new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted, Timeout = TransactionManager.MaximumTimeout },
                          TransactionScopeAsyncFlowOption.Enabled))
                {
                    foreach (var combindVacation in combindVacationLst)
                    {
                        if (isAdd)
                        {
                            // Each employee gets its own unit number, fetched before its details
                            // are saved so every detail of that employee shares it.
                            combindVacation.UnitNumber = _unitOfWork.CombinedVacationRequestRepo.GetMaxUnitNumber();
                        }
                        else
                        {
                            // On edit, DeleteVacationNotFound runs before the detail loop, and its
                            // audit entries join the batch log.
                            auditList.AddRange(DeleteVacationNotFound(combindVacation));
                        }

                        foreach (var vacation in combindVacation.CombinedVacationsRequestDetails)
                        {
                            // Header fields are prepared from the current detail before Add or
                            // Edit, because both take the header DTO rather than the detail.
                            PrepareVacationModelForSave(combindVacation, vacation);
                            if ((vacation.VacationRequestId != 0) && !isAdd)
                            {
                                // A request shown from the signature screen cannot be edited once
                                // its stored track differs from the request's current track.
                                if (combindVacation.DisplayFromSig &&
                                    _unitOfWork.CombinedVacationRequestRepo.GetRequestTrack(vacation.VacationRequestId) != combindVacation.TrackCode)
                                    throw new CustomException(CombinedVacationRequestRes.MsgCantEditRequestTrackChange);
                                var auditResult = Edit(combindVacation);
                                unitNumber = auditResult.UnitNumber;
                                auditList.AddRange(auditResult.AuditDataModel);
                            }
                            else
                            {
                                // Cleared so Add inserts a fresh row instead of reusing the id
                                // left by the previous detail; the new id is then copied back to
                                // the detail so later steps can reference it.
                                combindVacation.VacationRequestId = null;
                                var auditResult = Add(combindVacation);
                                unitNumber = auditResult.UnitNumber;
                                auditList.AddRange(auditResult.AuditDataModel);
                                vacation.VacationRequestId = combindVacation.VacationRequestId.GetValueOrDefault();
                            }
                        }

                        // Deduplicates the vacation type names gathered while this employee's
                        // details were prepared.
                        combindVacation.VacationTypeNameList = combindVacation.VacationTypeNameList.Distinct().ToList();
                        combindVacation.VacationTypeNameArList = combindVacation.VacationTypeNameArList.Distinct().ToList();
                        SaveRequestsFiles(combindVacation, isAdd);
                        // Attachments are stored under the employee's unit number with the
                        // combined-vacation request type code.
                        SaveAttachmentListFiles(combindVacation.RequestsFiles, combindVacation.UnitNumber, (byte)RequestTypes.CombinedVacationsRequest, false);
                        // Requests shown from the signature screen skip signatures and
                        // mailing-model creation, and SaveVacationRequest also skips notifications
                        // for them.
                        if (!combindVacation.DisplayFromSig)
                        {
                            var employeeDto = new List<EmployeeDto>();
                            if ((sendingreplacemsg) && (combindVacation.ReplacementEmployeeCode != null))
                            {
                                employeeDto = SaveReplacementEmployee(combindVacation, isAdd);
                            }
                            else
                            {
                                employeeDto = SaveSignatures(combindVacation, isAdd);
                            }

                            // One mailing model per employee; SendEmailAndFirebaseNotif later
                            // finds it by EmployeeCode.
                            toMailingListEmployee.Add(PrepareSendEmailModel(combindVacation, employeeDto));
                        }

                        // Each employee's changes are committed in turn inside the scope, and the
                        // returned audit entries are kept for logging after the scope ends.
                        auditList.AddRange(_unitOfWork.CommitTransaction());

                    }

                    scope.Complete();

                }




                // Reached only after the scope has completed and been disposed, so audit data is
                // logged once the saves have gone through.
                _unitOfWork.LogSaveChangesData(auditList);

                // The source attachment files listed on the incoming request are deleted once they
                // have been saved.
                if (combinedVacationRequest.RequestsFiles.Any())
                {
                    var fileName = string.Empty;
                    foreach (var file in combinedVacationRequest.RequestsFiles)
                    {
                        fileName = GetWorkFlowSourceFileAttachment(file.FileName);
                        if (File.Exists(fileName))
                        {
                            File.Delete(fileName);
                        }
                    }

                }

                if (!combinedVacationRequest.DisplayFromSig)
                {
                    // Runs after the transaction, so a failure here does not undo the saved
                    // requests, but it still reaches the caller as a CustomException.
                    await SendEmailAndFirebaseNotif(combindVacationLst, toMailingListEmployee);
                }

                return unitNumber;
            }
            catch (Exception e)
            {
                // Only the message survives; the original exception type and stack trace are not
                // passed on.
                throw new CustomException(e.Message.ToString());
            }

        }

        /// <summary>
        /// For each saved request, sends the request email when the request type enables email. It
        /// then emails the track's configured user types and notifies them in the app, and sends a
        /// Firebase notification when the request type is mobile-enabled.
        /// </summary>
        private async Task SendEmailAndFirebaseNotif(List<CombinedVacationRequestDto> combindVacationLst, List<EmployeeSendEmailModel> toMailingListEmployee)
        {
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType((byte)RequestTypes.CombinedVacationsRequest);
            var requestTypeDto = _mapper.Map<WfRequestTypeDto>(requestType);

            foreach (var empVacation in combindVacationLst)
            {
                // Matched by employee code, relying on SaveVacationRequest having added exactly
                // one mailing model per employee.
                var mailingListEmployee = toMailingListEmployee.FirstOrDefault(x => x.EmployeeCode == empVacation.EmployeeId);

                var toMailingList = mailingListEmployee.ToMailingList;
                string alternateReceiveEmail = string.Empty;

                // The alternate receive address is read only when the general-password mail
                // setting is on; otherwise it stays empty.
                if (SendMailData.IsGeneralPassword)
                    alternateReceiveEmail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.AlternateReceiveEmail)));


                if (requestType.SendEmailNotification)
                {
                    await SendMailAsync(empVacation, toMailingList, EmailTemplateCodes.Requests);

                    // The track is looked up by the TrackCode resolved during validation, which
                    // can vary between employees.
                    var newtsTrack = _unitOfWork.TrackRepo.GetById(empVacation.TrackCode);
                    var userIdList = new List<int>();
                    var ToMailingList = new List<EmployeeDto>();

                    // Both conditions must hold: the track lists user types to email and it names
                    // a template for that email.
                    if (!string.IsNullOrEmpty(newtsTrack.SendEmailBeforTrackToUserTypes))

                        if (newtsTrack.EmailUserTypeBeforTrackTemplateCode.HasValue)
                        {
                            // "3,5" gives user types 3 and 5; each is resolved to the employee
                            // holding that role for the requester.
                            var sendEmailUserTypes = (newtsTrack.SendEmailBeforTrackToUserTypes).Split(',').Select(int.Parse).ToList();

                            foreach (int userTypeCode in sendEmailUserTypes)
                            {
                                var employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(empVacation.EmployeeId, userTypeCode);

                                var employeeByUserType = GetEmployeeByUserType(employeeType, userTypeCode);
                                if (employeeByUserType != null)
                                    if (employeeByUserType != null)
                                    {
                                        userIdList.Add(employeeByUserType.UserId);
                                        ToMailingList.AddRange(new List<EmployeeDto> { employeeByUserType });
                                        // UpdateMailingList is called after each added recipient,
                                        // passing the alternate receive address.
                                        UpdateMailingList(ToMailingList, alternateReceiveEmail);
                                    }
                            }

                            // The creator is ModifiedBy when it is positive, otherwise AddBy; for
                            // example, ModifiedBy null or 0 with AddBy 42 gives 42.
                            var CreatorEmployeeCode = (empVacation.ModifiedBy == null || empVacation.ModifiedBy.GetValueOrDefault() <= 0) ? empVacation.AddBy : empVacation.ModifiedBy.GetValueOrDefault();

                            var emailTemplate = GetEmailTemplateForRequest(empVacation, EmailTemplateCodes.Requests, ToMailingList, CreatorEmployeeCode,
                            newtsTrack.EmailUserTypeBeforTrackTemplateCode.GetValueOrDefault());

                            var sendCommonMailDto = new SendCommonMailDto
                            {
                                EmailTemplateDto = emailTemplate,
                                ActionBy = CreatorEmployeeCode,
                                lstMailAddresses = ToMailingList,
                                RequestId = empVacation.VacationRequestId.GetValueOrDefault(),
                                TrackCode = empVacation.TrackCode,
                                RequestTypeId = 11,
                            };
                            SendRequestMail(sendCommonMailDto);

                            // The in-app workflow notification goes out only when at least one
                            // user-type recipient was found.
                            if (userIdList.Count > 0)
                            {
                                SendWorkFlowNotificationToUser(DateTime.Now, (int)empVacation.VacationRequestId.Value, emailTemplate, userIdList, CreatorEmployeeCode);

                            }

                        }

                }

                if (requestType.IsMobile)
                {
                    // The signature id for the first signing step is attached to the mobile
                    // notification, matching StepNumber 1 below.
                    var signatureId = _unitOfWork.CombinedVacationsRequestSignatureRepo
                      .GetSignatureIdForNotificationFirstSign(empVacation.VacationRequestId.GetValueOrDefault());

                    var firebaseNotificationCommen = new FirebaseNotificationCommenDto
                    {
                        UserIdz = mailingListEmployee.UserIdz,
                        RequestType = RequestTypes.CombinedVacationsRequest,
                        TrackCode = mailingListEmployee.TrackCode,
                        MailingList = mailingListEmployee.ToMailingList,
                        NotificationTemplateCode = (byte)UserNotificationTypes.RequestNotification,
                        SignatureLink = GetSignatureLink(requestTypeDto, empVacation.UnitNumber),
                        FirebaseRequestDataDto = new FirebaseRequestDataDto
                        {
                            RequestId = mailingListEmployee.RequestId,
                            SignatureId = signatureId,
                            RequestType = RequestTypes.CombinedVacationsRequest,
                            StepNumber = 1
                        }
                    };

                    SendFirebaseNotification(empVacation, firebaseNotificationCommen);
                }
            }
        }

        /// <summary>
        /// Resolves the track and, when GetOutAutoWeekendDay is false, splits the vacation. It then
        /// validates every detail row against configuration and existing data, throwing
        /// CustomException on the first failure. Most messages end with the employee code, so a
        /// bulk request shows which employee failed.
        /// </summary>
        private void CheckCombinedVacationDetails(CombinedVacationRequestDto vacationRequest, bool isAdd, bool confighideReplacementEmployee)
        {

            // Configuration is read on every call, which means once per employee in a bulk
            // request.
            var configParameter = new VacationRequestConfigParameter();
            configParameter.WFWorkByVacationTracks = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.WFWorkByVacationTracks)));
            configParameter.WFAllowMultipleVacationRequest = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.WFAllowMultipleVacationRequest)));
            configParameter.VacCheckCalculationWays = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.VacCheckCalculationWays)));
            configParameter.WFReplacementApprove = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.WFReplacementApprove)));
            configParameter.VacOverlappingVacation = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.VacOverlappingVacation)));
            configParameter.VacBalanceCalcPeriod = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.VacBalanceCalcPeriod)));
            configParameter.MinVacationEndBeforeResidenceExpiryDays = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(KeysConfigParameters.MinVacationEndBeforeResidenceExpiryDays)));
            


            var configParameterWFWorkByVacationTracks = configParameter.WFWorkByVacationTracks;
            // With no track given, the employee's default track for request type 11 is used.
            if (vacationRequest.TrackCode == 0)
            {
                vacationRequest.TrackCode = _unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrackReturnTrack(vacationRequest.EmployeeId, 11).TrackId;

            }

            // With vacation-type tracks enabled and a single detail, a track tied to that vacation
            // type overrides the default when one exists.
            if (configParameterWFWorkByVacationTracks && vacationRequest.CombinedVacationsRequestDetails.Count == 1)
            {
                var employeeTrack = _unitOfWork.OtherEmployeeTrackRepo.GetTrack(vacationRequest.EmployeeId, (byte)RequestTypes.CombinedVacationsRequest,
                      (byte)vacationRequest.CombinedVacationsRequestDetails[0].VacationTypeId, false);

                if (employeeTrack != null)
                {
                    vacationRequest.TrackCode = employeeTrack.TrackId;
                }
            }

            var configParameterVacCheckCalculationWays = configParameter.VacCheckCalculationWays;
            var configParameterVacBalanceCalcPeriod = configParameter.VacBalanceCalcPeriod;


            if (!_unitOfWork.WfCommenRepo.GetOutAutoWeekendDay(vacationRequest.EmployeeId))
            {
                // SplitVacation's result replaces the local reference, and all checks below run on
                // that result.
                vacationRequest = SplitVacation(vacationRequest);

            }

            // Reset per employee so names collected for one employee do not carry into the next.
            vacationRequest.VacationTypeNameList = new List<string>();
            vacationRequest.VacationTypeNameArList = new List<string>();

            // Overlap between detail rows is only possible, and only checked, when there is more
            // than one row.
            if (vacationRequest.CombinedVacationsRequestDetails.Count() > 1)
                if (HasOverlappingRequests(vacationRequest.CombinedVacationsRequestDetails))
                    throw new CustomException(CombinedVacationRequestRes.MsgCantOverlappingVacation +
                        "(" + CombinedVacationRequestRes.EmployeeCodeLabel + ":" + vacationRequest.EmployeeId + ")");

            foreach (var detailVac in vacationRequest.CombinedVacationsRequestDetails)
            {
                // Both Hijri dates are filled only when FromDateHijri is empty; a supplied
                // FromDateHijri leaves ToDateHijri as given.
                if (string.IsNullOrEmpty(detailVac.FromDateHijri))
                {
                    detailVac.FromDateHijri = detailVac.FromDate.ConvertDateToHijri();
                    detailVac.ToDateHijri = detailVac.ToDate.ConvertDateToHijri();
                }

                if (!vacationRequest.ProvideWorkflowAtAnyTime)
                {

                    // Skipped for users with the continuing-workflow privilege resolved in
                    // SaveVacationRequest.
                    CheckRequestDateValidationByRequestType(detailVac, vacationRequest.AddDate);

                }
                CheckMaxDaysPerMonthValidation(vacationRequest, detailVac);
                CheckMaxDaysPerWeekValidation(vacationRequest, detailVac);
                CheckCombindVacationDetailsValidation(vacationRequest, detailVac);
                CheckVacationCollectCode(vacationRequest, detailVac);
                var vacationType = _unitOfWork.VacationTypeRepo.GetById(detailVac.VacationTypeId);
                if (vacationType.CheckResidenceExpireDate)
                {

                    // Applies only when the minimum is positive and the country code is not "EG".
                    // For example, a residence expiring 20 June and a vacation ending 10 June
                    // leave 10 days, which fails a minimum of 14.
                    if (configParameter.MinVacationEndBeforeResidenceExpiryDays > 0 && ConnectionManager.CountryCode != "EG")
                    {
                        var empExtend = _unitOfWork.EmployeeRepo.GetEmployeesExtend(vacationRequest.EmployeeId);

                        if (empExtend != null)
                        {
                            if (empExtend.ResidenceExpireDate.HasValue)
                            {
                                if ((empExtend.ResidenceExpireDate.Value.Date - detailVac.ToDate.Date).TotalDays < configParameter.MinVacationEndBeforeResidenceExpiryDays)
                                {
                                    throw new CustomException(
                                        $"{string.Format(CombinedVacationRequestRes.MsgMinVacationEndBeforeResidenceExpiryDays, configParameter.MinVacationEndBeforeResidenceExpiryDays)} {$"({CombinedVacationRequestRes.EmployeeCodeLabel}: {vacationRequest.EmployeeId})"}");
                                }
                            }
                        }
                    }
                }


                // With several details, each detail whose vacation type has its own track
                // overwrites TrackCode, so the last such detail decides the request's track.
                if ((configParameterWFWorkByVacationTracks == true) && (vacationRequest.CombinedVacationsRequestDetails.Count > 1))
                {
                    var otherTrackCode = _unitOfWork.OtherEmployeeTrackRepo.
                        GetVacationEmployeeTrackCode(vacationRequest.EmployeeId, (byte)RequestTypes.CombinedVacationsRequest, (byte)detailVac.VacationTypeId);
                    if (otherTrackCode != 0)
                    {
                        vacationRequest.TrackCode = otherTrackCode;
                    }

                }

                // The header is prepared from this detail before mapping to the entity, so the
                // duplicate checks below see this detail's dates and type.
                PrepareVacationModelForSave(vacationRequest, detailVac);
                var configParameterWFReplacementApprove = configParameter.WFReplacementApprove;
                var vacationReuqestEntity = _mapper.Map<VacationRequest>(vacationRequest);
                // Replacement conflicts are checked only when the replacement employee is shown
                // and replacement approval is on; the non-short-circuit & evaluates both booleans,
                // which has no side effects here.
                if (!confighideReplacementEmployee & configParameterWFReplacementApprove)
                {
                    if (vacationRequest.ReplacementEmployeeCode != null)
                    {
                        if (_unitOfWork.CombinedVacationRequestRepo.CheckDuplicateReplacementRequest(vacationReuqestEntity, detailVac.VacationRequestId))
                        {
                            throw new CustomException(CombinedVacationRequestRes.ReplacementHaveRequest);

                        }

                        if (_unitOfWork.CombinedVacationRequestRepo.CheckDuplicateReplacementVacation(vacationReuqestEntity))
                        {
                            throw new CustomException(CombinedVacationRequestRes.ReplacementHaveVacation);
                        }

                    }
                }



                var vacationCollectCode = _unitOfWork.WfCommenRepo.GetVacationCollectCode(detailVac.VacationTypeId);
                // The first-months-after-hiring rule runs only when all three conditions match:
                // calculation-way checks enabled, collect code 1, and balance period 10.
                if ((configParameterVacCheckCalculationWays == true) && (vacationCollectCode == 1) && (configParameterVacBalanceCalcPeriod == 10))
                {
                    VacationCalculationWaysforFirstMonthsAfterHiring(vacationRequest, vacationCollectCode);
                }
                CheckCompensationDateValidation(detailVac, vacationReuqestEntity, vacationCollectCode);

                // The repository query always runs; an overlap is rejected only when overlapping
                // vacations are not allowed by configuration.
                if (_unitOfWork.CombinedVacationRequestRepo.CheckDuplicateVacationRequest(vacationReuqestEntity, vacationReuqestEntity.VacationRequestId) && !configParameter.VacOverlappingVacation)
                {
                    throw new CustomException(CombinedVacationRequestRes.MsgEmployeeHaveOverlappedRequests + "(" + CombinedVacationRequestRes.EmployeeCodeLabel + ":" + vacationRequest.EmployeeId + ")");
                }
                // Overlap with an existing leave transaction is always rejected, whatever the
                // overlap setting says.
                if (_unitOfWork.CombinedVacationRequestRepo.CheckDuplicateLeaveTransaction(vacationReuqestEntity))
                {
                    throw new CustomException(CombinedVacationRequestRes.MsgEmployeeHaveOverlappedLeaveTransaction + "(" + CombinedVacationRequestRes.EmployeeCodeLabel + ":" + vacationRequest.EmployeeId + ")");
                }

                // Several detail rows on a request that shows vacation time must fall in the same
                // month.
                if ((vacationRequest.CombinedVacationsRequestDetails != null)
                    && (vacationRequest.CombinedVacationsRequestDetails.Count > 1)
                    && vacationRequest.ShowVacationTime && CheckDifferentMonth(vacationRequest))
                {
                    throw new CustomException(CombinedVacationRequestRes.MsgCanNotAddMultyVacationTypeWithDifferentMonths +
                        "(" + CombinedVacationRequestRes.EmployeeCodeLabel + ":" + vacationRequest.EmployeeId + ")");
                }

            }

            // Each attachment is tagged with the combined-vacation request type before it is
            // saved.
            if (vacationRequest.RequestsFiles != null && vacationRequest.RequestsFiles.Count > 0)
            {
                vacationRequest.RequestsFiles.ForEach(p => p.RequestTypeCode = (byte)RequestTypes.CombinedVacationsRequest);
            }



        }


    }
}
