/*
 * Talks to a work-item REST service and sends workflow notifications for master requests. Three
 * methods call the work-item service: one appends an attachment, one reads a work item's state and
 * customer comment, and one sets the state back to "New". They share one helper that builds an
 * authenticated HttpClient from the _organization, _project and _pat fields. The notification path
 * starts in CheckAndSendEmail. It sends email and WhatsApp messages through SendEmail, then sends
 * a Firebase push whose text comes from GetNotificationTemplate. That method picks a builder for
 * each request type, such as the two financial payment builders here, which render Razor
 * templates.
 */
using AutoMapper;
using BLL.Workflow.Helper;
using BLL.Workflow.Helper.Aggregator;
using BLL.Workflow.Helper.DynamicPDF;
using BLL.Workflow.Helper.OLAPCubes;
using BLL.Workflow.Helper.RequestNumber;
using BLL.Workflow.WorkFlowManager;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using Hangfire;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.BasicData.Others;
using Models.Workflow.EmployeePosition.EmployeePositionHire;
using Models.Workflow.EmployeePosition.SuccessorRequest.Dto;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.General.Dto;
using Models.Workflow.General.Others;
using Models.Workflow.Reports;
using Models.Workflow.TargetRequests;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;
using SST.ExtensionMethods;
using SST.ExtensionMethods.List;
using RequestType = DAL.Workflow.RequestType;
using System.Net.Mail;
using Microsoft.AspNetCore.Http;
using DAL.Workflow.Helper;
using Azure.Storage.Files.Shares;
using RazorEngine;
using RazorEngine.Templating;
using Models.Workflow.SelfService;
using Models.Workflow.Settings;
using Models.Workflow.Settings.Dto;
using BLL.Workflow.Events;
using Models.Workflow.BasicData;
using Microsoft.Extensions.Logging;
using DAL.Workflow.Mappings;
using DAL.Workflow.Commen;
using BLL.Workflow.Validation.Account.AviationTicketCancellation;
using Models.Workflow.Helpdesk;
using System.Runtime.CompilerServices;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// معالجة الطلبات الرئيسية
    /// </summary>
    public partial class MasterRequestsAppService : WFCommonRequestFunctions, IMasterRequestsAppService, ILogData
    {
        /// <summary>
        /// خدمة إضافة مرفق إلى طلب عمل في Azure DevOps
        /// </summary>
        /// <param name="workItemId">معرّف طلب العمل</param>
        /// <param name="attachmentUrl">عنوان المرفق</param>
        /// <param name="comment">ملاحظة (اختياري)</param>
        /// <returns>نجاح أو فشل العملية</returns>
        private async Task<bool> AddAttachmentToWorkItemAsync(int workItemId, string attachmentUrl, string comment = null)
        {
            // Any failure inside the try block becomes a false result, with no detail for the
            // caller. This covers a network error, a non-success status raised by
            // EnsureSuccessStatusCode, and a serialization error.
            try
            {
                // إنشاء HttpClient مع إعدادات المصادقة
                var client = CreateConfiguredHttpClient();

                // بناء عنوان API
                var url = $"https://dev.azure.com/{_organization}/{_project}/_apis/wit/workitems/{workItemId}?api-version=7.0";

                // إنشاء محتوى الطلب
                var jsonPatch = new[]
                {
                    new
                    {
                        // In JSON Patch the "-" index points past the end of an array. The new
                        // AttachedFile relation is therefore appended after the existing relations
                        // and replaces none of them. A null comment is stored as "Attachment".
                        op = "add",
                        path = "/relations/-",
                        value = new
                        {
                            rel = "AttachedFile",
                            url = attachmentUrl,
                            attributes = new { comment = comment ?? "Attachment" }
                        }
                    }
                };

                // The body is a one-element array of patch operations. It is sent with the
                // json-patch+json media type rather than plain JSON, because the body is a JSON
                // Patch document.
                var content = new StringContent(
                    JsonSerializer.Serialize(jsonPatch),
                    Encoding.UTF8,
                    "application/json-patch+json");

                // تنفيذ الطلب
                var response = await client.PatchAsync(url, content);

                // التحقق من النتيجة
                response.EnsureSuccessStatusCode();

                // This point is reached only when EnsureSuccessStatusCode did not throw, so true
                // means a 2xx response.
                return true;
            }
            catch (Exception ex)
            {
                // The exception is discarded; the caller only learns that the attachment was not
                // added.
                return false;
            }
        }

        /// <summary>
        /// Builds a new client on every call, with a Basic Authorization header. The attachment,
        /// status and reopen methods each call this helper and pass absolute URLs built from
        /// _organization and _project.
        /// </summary>
        private HttpClient CreateConfiguredHttpClient()
        {
            // No base address or timeout is set here, so callers must give full URLs and the
            // default timeout applies.
            var client = new HttpClient();

            // إضافة بيانات الاعتماد لمصادقة Azure DevOps
            var credentials = Convert.ToBase64String(
                Encoding.ASCII.GetBytes($":{_pat}"));

            // The Basic credential is an empty user name, a colon and the _pat value, encoded as
            // ASCII bytes and then as Base64.
            client.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Basic", credentials);


            return client;
        }

        /// <summary>
        /// خدمة جلب حالة طلب العمل
        /// </summary>
        /// <param name="workItemId">معرّف طلب العمل</param>
        /// <returns>حالة الطلب والملاحظة</returns>
        public async Task<WorkItemStatus> GetWorkItemStatusAsync(int workItemId)
        {
            // إنشاء HttpClient مع إعدادات المصادقة
            var client = CreateConfiguredHttpClient();

            // بناء الرابط مع طلب الحقول المطلوبة
            var url = $"https://dev.azure.com/{_organization}/{_project}/_apis/wit/workitems/{workItemId}?fields=System.State,System.Id,Custom.CustomerComment&api-version=7.0";

            // تنفيذ الطلب
            var response = await client.GetAsync(url);
            // A non-2xx response throws HttpRequestException to the caller; this method does not
            // turn it into false the way the attachment method does. The query string asks only
            // for the state, id and customer comment fields, so Fields holds at most those keys.
            response.EnsureSuccessStatusCode();

            // قراءة الاستجابة
            var content = await response.Content.ReadAsStringAsync();

            // تحليل الاستجابة
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };

            // Case-insensitive matching lets lower-case JSON names such as "id" and "fields" bind
            // to the Id and Fields properties.
            var workItemDetail = JsonSerializer.Deserialize<WorkItemDetail>(content, options);

            // بناء النتيجة
            var result = new WorkItemStatus
            {
                WorkItemId = workItemDetail.Id,
                Status = workItemDetail.Fields["System.State"].ToString(),
                CustomerComment = workItemDetail.Fields.ContainsKey("Custom.CustomerComment")
                    ? workItemDetail.Fields["Custom.CustomerComment"]?.ToString()
                    : null
            };


            // Status is read with the dictionary indexer, so a response without System.State
            // throws KeyNotFoundException. CustomerComment is optional: if the key is missing or
            // holds null, it stays null. For example, fields {"System.State":"Active"} give Status
            // "Active" and CustomerComment null.
            return result;
        }




        /// <summary>
        /// خدمة تغيير الحالة لطلب العمل
        /// </summary>
        /// <param name="workItemId">معرّف طلب العمل</param>
        /// <returns>حالة الطلب والملاحظة</returns>
        public async Task<WorkItemDetail> ReopenWorkItemStatusAsync(int workItemId)
        {
            // إنشاء HttpClient مع إعدادات المصادقة
            var client = CreateConfiguredHttpClient();

            // بناء الرابط
            var url = $"https://dev.azure.com/{_organization}/{_project}/_apis/wit/workitems/{workItemId}?api-version=7.0";

            // إنشاء محتوى الطلب
            var jsonPatch = new[]
            {
                new
                {
                    // An "add" on a field path sets that field and overwrites any current value.
                    // Whatever the state was, it becomes "New".
                    op = "add",
                    path = "/fields/System.State",
                    value = "New"
                }
            };

            // تحويل إلى JSON
            var content = new StringContent(
                JsonSerializer.Serialize(jsonPatch),
                Encoding.UTF8,
                "application/json-patch+json");

            // تنفيذ الطلب
            var response = await client.PatchAsync(url, content);
            // As in the status read, a failed patch throws to the caller instead of returning a
            // flag.
            response.EnsureSuccessStatusCode();

            // The response body is the work item as the server holds it after the patch, so the
            // caller sees the new state.
            var responseContent = await response.Content.ReadAsStringAsync();
            // تحليل الاستجابة
            var options = new JsonSerializerOptions
            {
                PropertyNameCaseInsensitive = true
            };

            // The same case-insensitive options are used so the lower-case JSON names map to
            // WorkItemDetail.
            var workItemDetail = JsonSerializer.Deserialize<WorkItemDetail>(responseContent, options);


            return workItemDetail;
        }











        /// <summary>
        /// Acts as a whitelist of request type codes. Each named enum case and each bare numeric
        /// case returns true; every other code returns false. For example, BonusRequest gives true,
        /// and a code matching no case gives false.
        /// </summary>
        public bool CheckToSendEmail(int requestTypeCode)
        {
            switch (requestTypeCode)
            {
                case (int)DAL.Workflow.RequestType.MaintenanceRequest:
                case (int)DAL.Workflow.RequestType.BonusRequest:
                case (int)DAL.Workflow.RequestType.VehicleRequest:
                case (int)DAL.Workflow.RequestType.TransferRequest:
                case (int)DAL.Workflow.RequestType.GeneralRequest:
                case (int)DAL.Workflow.RequestType.PrintBusinessCardRequest:
                case (int)DAL.Workflow.RequestType.NewJobRequest:
                case (int)DAL.Workflow.RequestType.FinancialPaymentRequest:
                case (int)DAL.Workflow.RequestType.FinancialPaymentHrRequest:
                case (int)DAL.Workflow.RequestType.BackToWorkRequest:
                case (int)DAL.Workflow.RequestType.EqamaRequest:
                case (int)DAL.Workflow.RequestType.ChangeEmployeeDataRequest:
                case (int)DAL.Workflow.RequestType.MedicalInsuranceRegisteration:
                case (int)DAL.Workflow.RequestType.MedicalInsuranceCancellation:
                case (int)DAL.Workflow.RequestType.IntroductionletterRequest:
                case (int)DAL.Workflow.RequestType.MedicalInquiry:
                case (int)DAL.Workflow.RequestType.TargetRequest:
                // These bare numbers are matched directly against the raw requestTypeCode, in the
                // same way as the enum casts above.
                case 23:
                case 27:
                case 28:
                case 46:
                case 53:
                case 54:
                case 55:
                case 56:
                case 58:
                case 59:
                case 60:
                case 61:
                    return true;
                // Any code not listed, including 0 or a negative value, falls through to false.
                default:
                    return false;
            }
        }
        /// <summary>
        /// Sends email and WhatsApp through SendEmail when mail sending is on. Then, separately, it
        /// sends a Firebase push to the request's signers if the request type is marked for mobile.
        /// The push section runs even when IsSendMail is false.
        /// </summary>
        public void CheckAndSendEmail(WfMasterRequestDto masterRequest,
                                        List<EmployeeDto> lstMailAddresses, int actionBy,
                                        byte templateStatus = (byte)EmailAndNotificationTemplateStatus.ApprovedRequestStatus,
                                        List<Attachment> attachments = null)
        {
            // Only the email and WhatsApp branch depends on this flag; the mobile push below is
            // governed by the request type's IsMobile flag.
            if (SendMailData.IsSendMail)
            {
                if (SendMailData.IsGeneralPassword)
                {
                    // When IsGeneralPassword is set, every recipient's EMail is replaced with the
                    // AlternateReceiveEmail config value. This changes the EmployeeDto objects in
                    // the caller's list, so the same list, later stored as MailingList for the
                    // push, also carries the replaced address.
                    var alternateReceiveEmail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(ConfigParameterEnum.AlternateReceiveEmail)));
                    lstMailAddresses.ForEach(m => m.EMail = alternateReceiveEmail);
                }

                // The SendMailData.IsSendMail flag is passed on, and it is true inside this
                // branch.
                SendEmail(masterRequest, lstMailAddresses, actionBy, SendMailData.IsSendMail, templateStatus, attachments);
            }

            //////////////////// SendingCMessageNotification ////////////////
            /// Send Firebase Notification ///////
            if (_unitOfWork.WfCommenRepo.GetRequestType(masterRequest.RequestTypeCode).IsMobile)
            {
                // The track is loaded only to read IsOrdered, which decides which signers receive
                // the push.
                var wfTrack = _unitOfWork.TrackRepo.GetById(masterRequest.TrackCode);
                // For an ordered track only signature rows with StepNumber 1 are kept; otherwise
                // every signer of the request is kept. User codes are then de-duplicated. Example:
                // rows (user 5, step 1), (user 7, step 2), (user 5, step 2) give [5] when ordered
                // and [5, 7] when not.
                var userId = _unitOfWork.MasterRequestRepo.GetMasterRequestsSignatures(masterRequest.MasterRequestCode.GetValueOrDefault())
                 .WhereIf(wfTrack.IsOrdered, p => p.StepNumber == 1)
                 .Select(x => x.UserCode).Distinct().ToList();

                // The first-sign signature id goes into the push data payload together with the
                // request id and type.
                var signatureId = _unitOfWork.MasterRequestRepo.GetSignatureIdForNotificationFirstSign(masterRequest.MasterRequestCode.GetValueOrDefault());

                // The push payload always carries the New status, whatever templateStatus was;
                // templateStatus only chooses the message text.
                var firebaseNotificationCommenDto = new FirebaseNotificationCommenDto
                {
                    UserIdz = userId,
                    RequestType = masterRequest.RequestTypeCode,
                    MailingList = lstMailAddresses,
                    TemplateStatus = templateStatus,
                    CurrentEmployeeDto = GetEmployeeNameByUserId(actionBy),
                    FirebaseRequestDataDto = new FirebaseRequestDataDto
                    {
                        RequestId = masterRequest.MasterRequestCode.GetValueOrDefault(),
                        SignatureId = signatureId,
                        RequestType = masterRequest.RequestTypeCode,
                        RequestStatus = (byte)FirebaseRequestStatus.New
                    }
                };

                // تصفية المستخدمين حسب آخر توكن مُسجل لهم
                firebaseNotificationCommenDto.UserIdz = _unitOfWork.SecurityUserRepo
                    .GetUsersFromMobileToken(firebaseNotificationCommenDto.UserIdz)
                    .Distinct()
                    .ToList();

                // التحقق من وجود مستخدمين قبل الإرسال
                if (firebaseNotificationCommenDto.UserIdz.Count != 0)
                {
                    // The template is built only when at least one user is left after filtering by
                    // registered mobile tokens, so no template lookup happens when no one can
                    // receive the push.
                    firebaseNotificationCommenDto.MobileNotificationTemplate = GetNotificationTemplate(masterRequest, firebaseNotificationCommenDto);
                    // Sends one push request that covers all remaining user ids.
                    SendFirebaseNotification(firebaseNotificationCommenDto);
                }
            }
        }
        /// <summary>
        /// Builds one template and uses it for both channels: Subject and Body for email,
        /// MessageTemplate for WhatsApp. Each channel is switched on by its own flags.
        /// </summary>
        protected void SendEmail(WfMasterRequestDto model, List<EmployeeDto> toMailingList, int actionBy, bool isSendMail, byte templateStatus = (byte)EmailAndNotificationTemplateStatus.ApprovedRequestStatus, List<Attachment> attachments = null)
        {
            var requestType = _unitOfWork.WfCommenRepo.GetRequestType(model.RequestTypeCode);
            // The acting user's employee record supplies the signatory details the template
            // renders.
            EmployeeDto cuurentEmployee = GetEmployeeNameByUserId(actionBy);
            // The template is built before either flag is checked, so MessageTemplate is ready for
            // WhatsApp even when email is turned off for this request type.
            var emailTemplate = GetEmailTemplate(model, templateStatus, cuurentEmployee, toMailingList);
            if (requestType.SendEmailNotification)
            {
                // Email goes out only when the request type has SendEmailNotification set.
                // Attachments and the rendered subject and body are passed through, with null for
                // the second recipient list.
                ExtentionMethods.SendMailWithEmbeddedImagesAsync((RequestType)model.RequestTypeCode, model.TrackCode, toMailingList, null, attachments
                                    , emailTemplate.Subject, emailTemplate.Body, model.MasterRequestCode.GetValueOrDefault(),
                                           actionBy, isSendMail, true);
            }

            // WhatsApp needs both the connection-level service flag and the request type's
            // AsyncWhatsAppMessage flag.
            if (ApplicationContext.ConnectionManager.HasWhatsAppService && requestType.AsyncWhatsAppMessage)
            {
                if (SendMailData.IsGeneralPassword)
                {
                    var whatsAppAlternateMobileNumber = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(ConfigParameterEnum.WhatsAppAlternateMobileNumber)));
                    // Under IsGeneralPassword every recipient's Mobile is replaced with the
                    // WhatsAppAlternateMobileNumber config value. Like the email redirect, this
                    // changes the caller's list objects.
                    toMailingList.ForEach(m => m.Mobile = whatsAppAlternateMobileNumber);
                }

                // Convert.ToInt32 turns a null config value into 0 and throws FormatException for
                // non-numeric text.
                int sendWhatsAppMessageSetting = Convert.ToInt32(
                    _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(
                        nameof(ConfigParameterEnum.SendWhatsAppMessageSetting)));

                // The message text is the template's MessageTemplate, rendered with the same
                // request as the email.
                ExtentionMethods.SendWhatsAppMessage(
                    (RequestType)model.RequestTypeCode,
                    model.TrackCode,
                    toMailingList,
                    emailTemplate.MessageTemplate,
                    model.MasterRequestCode.GetValueOrDefault(),
                    actionBy,
                    SendMailData.IsSendMail,
                    sendWhatsAppMessageSetting
                );
            }
        }
        /// <summary>
        /// Picks the push-notification builder that matches the request type. Each builder reloads
        /// its request, chooses a template by status and renders it with Razor.
        /// </summary>
        public MobileNotificationTemplateDto GetNotificationTemplate(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            var mobileNotificationTemplateDto = new MobileNotificationTemplateDto();
            switch (masterRequest.RequestTypeCode)
            {
                case (int)DAL.Workflow.RequestType.BonusRequest:
                    mobileNotificationTemplateDto = GetMobileNotificationForBonusRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.ChangeEmployeeDataRequest:
                    mobileNotificationTemplateDto = GetMobileNotificationForChangeEmployeeDataRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.IntroductionletterRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForIntroductionletterRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.GeneralRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForGeneralRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.PrintBusinessCardRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForPrintBusinessCardRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.MaintenanceRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForMaintenanceRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.VehicleRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForVehicleRequest(masterRequest, firebaseNotificationCommenDto);
                    break;

                case (int)DAL.Workflow.RequestType.MedicalInquiry:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForMedicalInquiryRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.EqamaRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForResidenceRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.MedicalInsuranceRegisteration:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForMedicalInsuranceRegisterRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.MedicalInsuranceCancellation:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForMedicalInsuranceCancelRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.TransferRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForTransferRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.FinancialPaymentRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForFinancialPaymentRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.FinancialPaymentHrRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForFinancialPaymentHrRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.BackToWorkRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForBackToWorkRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
                case (int)DAL.Workflow.RequestType.NewJobRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForNewJobRequest(masterRequest, firebaseNotificationCommenDto);
                    break;

                case (int)DAL.Workflow.RequestType.TargetRequest:
                    mobileNotificationTemplateDto =
                        GetMobileNotificationForTargetRequest(masterRequest, firebaseNotificationCommenDto);
                    break;
            }
            // A request type with no case here gets a new, empty MobileNotificationTemplateDto,
            // not null.
            return mobileNotificationTemplateDto;
        }


        /// <summary>
        /// The request is reloaded by its code from the HR financial payment repository and mapped
        /// again. From the incoming dto only MasterRequestCode is used, and the code reads
        /// masterRequest.CreatedBy below, so the request must exist.
        /// </summary>
        private MobileNotificationTemplateDto GetMobileNotificationForFinancialPaymentHrRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            masterRequest = _mapper.Map<WfMasterRequestDto>(_unitOfWork.FinancialPaymentHrRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));

            //// --- حالة التحديث فقط: القيمة من معاملة الأينز   ------
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                // When MainType is above zero, the request takes its payment details from its
                // parent request. The parent link is then cleared so only the copied navigation
                // remains.
                masterRequest.FinancialPaymentHrRequestNavigations = masterRequest.ParentRequestNavigation.FinancialPaymentHrRequestNavigations;
                masterRequest.ParentRequestNavigation = null;
            }

            // Empty strings and 0 are passed for the unused lookup keys; the creator is identified
            // by CreatedBy with the Employee user type.
            var employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)UserTypeEnum.Employee, masterRequest.CreatedBy, "", "");

            EmployeeDto createByEmployee = GetEmployeeByUserType(employeeType, (int)UserTypeEnum.Employee, masterRequest.CreatedBy);

            // The creator's info is fetched in the application's current language.
            EmployeeInfo createByEmployeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(createByEmployee.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage);

            var signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault());

            NotificationTemplateCodes templateCode;
            // TemplateStatus is a byte compared with int-cast enum values. Example: Rejected
            // selects FinancialPaymentRequestHr_Rejected, and ResentToStepsUser selects the
            // MoreInfo template.
            switch (firebaseNotificationCommenDto.TemplateStatus)

            {

                case (int)EmailAndNotificationTemplateStatus.Resent:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequestHr_Resent;
                    break;
                case (int)EmailAndNotificationTemplateStatus.Rejected:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequestHr_Rejected;
                    break;
                case (int)EmailAndNotificationTemplateStatus.Backwarded:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequestHr_Backwarded;
                    break;
                case (int)EmailAndNotificationTemplateStatus.Finished:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequestHr_Finished;
                    break;
                case (int)EmailAndNotificationTemplateStatus.ResentToStepsUser:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequestHr_MoreInfo;
                    break;
                // The default covers ApprovedRequestStatus and any status not listed above, so
                // every status yields some template code.
                default:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequestHr; //ApprovedRequestStatus
                    break;
            }
            // Receiver names in Arabic and English are taken from the mailing list through out
            // parameters and shown in the rendered text.
            GetReceiverUser(firebaseNotificationCommenDto.MailingList, out string receiverUserNameAr, out string receiverUserNameEn);

            // A template is found by both the notification template code and the request type
            // code.
            var mobileNotificationTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(
              (int)templateCode,
              masterRequest.RequestTypeCode);

            var mobileNotificationTemplateDto =
                _mapper.Map<MobileNotificationTemplateDto>(mobileNotificationTemplate);

            // The WFHirarchyTypeRealated config value decides which organisation level
            // HirarchyCode is looked up against: division, section or department.
            var workflowHirarchy = Convert.ToInt32(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(ConfigParameterEnum.WFHirarchyTypeRealated)));

                var requestModelBaseDto = new FinancialPaymentHrRequestFields();


            // Example: if the config equals Division, HirarchyCode is resolved with GetDivision. A
            // missing division leaves both names null because of the null-conditional reads.
            if (workflowHirarchy == (int)PaymentWorkFlowHirarchyType.Division)
            {
                var wfHirarchy = _unitOfWork.WfCommenRepo.GetDivision(masterRequest.FinancialPaymentHrRequestNavigations.HirarchyCode);
                requestModelBaseDto.HirarchyName = wfHirarchy?.Name;
                requestModelBaseDto.HirarchyNameAr = wfHirarchy?.ArabicName;

            }
            // These are separate ifs, not else-ifs; at most one can match a single config value.
            if (workflowHirarchy == (int)PaymentWorkFlowHirarchyType.Section)
            {
                var wfHirarchy = _unitOfWork.WfCommenRepo.GetSectionByCode(masterRequest.FinancialPaymentHrRequestNavigations.HirarchyCode);
                requestModelBaseDto.HirarchyName = wfHirarchy?.Name;
                requestModelBaseDto.HirarchyNameAr = wfHirarchy?.ArabicName;

            }



            // If the config matches none of the three levels, HirarchyName and HirarchyNameAr stay
            // null in the model.
            if (workflowHirarchy == (int)PaymentWorkFlowHirarchyType.Department)
            {
                var wfHirarchy = _unitOfWork.WfCommenRepo.GetDepartmentByCode(masterRequest.FinancialPaymentHrRequestNavigations.HirarchyCode);
                requestModelBaseDto.HirarchyName = wfHirarchy?.Name;
                requestModelBaseDto.HirarchyNameAr = wfHirarchy?.ArabicName;
            }



            // A null CurrentEmployeeDto gives empty signatory names instead of throwing.
            requestModelBaseDto.SignatoryName = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.English_Name;
            requestModelBaseDto.SignatoryNameAr = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.Arabic_Name;
            requestModelBaseDto.ReceiverUserNameAr = receiverUserNameAr;
            requestModelBaseDto.ReceiverUserNameEn = receiverUserNameEn;
            requestModelBaseDto.SignatureLink = signatureLink;
            // The English and Arabic bodies are rendered separately with the same model, so each
            // template may use only properties of FinancialPaymentHrRequestFields.
            mobileNotificationTemplateDto.Body = mobileNotificationTemplateDto.Body.RazorParse(requestModelBaseDto);
            mobileNotificationTemplateDto.Arabic_Body = mobileNotificationTemplateDto.Arabic_Body.RazorParse(requestModelBaseDto);
            return mobileNotificationTemplateDto;
        }

        /// <summary>
        /// Same steps as the HR variant with the non-HR repository and template codes. Instead of a
        /// hierarchy name, it fills the creator's name, department and section into the model.
        /// </summary>
        private MobileNotificationTemplateDto GetMobileNotificationForFinancialPaymentRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            masterRequest = _mapper.Map<WfMasterRequestDto>(_unitOfWork.FinancialPaymentRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));

            //// --- حالة التحديث فقط: القيمة من معاملة الأينز   ------
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.FinancialPaymentRequestNavigations = masterRequest.ParentRequestNavigation.FinancialPaymentRequestNavigations;
                masterRequest.ParentRequestNavigation = null;
            }

            var employeeType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)UserTypeEnum.Employee, masterRequest.CreatedBy, "", "");

            EmployeeDto createByEmployee = GetEmployeeByUserType(employeeType, (int)UserTypeEnum.Employee, masterRequest.CreatedBy);

            EmployeeInfo createByEmployeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(createByEmployee.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage);

            var signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault());

            NotificationTemplateCodes templateCode;
            switch (firebaseNotificationCommenDto.TemplateStatus)

            {

                case (int)EmailAndNotificationTemplateStatus.Resent:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequest_Resent;
                    break;
                case (int)EmailAndNotificationTemplateStatus.Rejected:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequest_Rejected;
                    break;
                case (int)EmailAndNotificationTemplateStatus.Backwarded:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequest_Backwarded;
                    break;
                case (int)EmailAndNotificationTemplateStatus.Finished:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequest_Finished;
                    break;
                case (int)EmailAndNotificationTemplateStatus.ResentToStepsUser:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequest_MoreInfo;
                    break;
                default:
                    templateCode = NotificationTemplateCodes.FinancialPaymentRequest; //ApprovedRequestStatus
                    break;
            }
            GetReceiverUser(firebaseNotificationCommenDto.MailingList, out string receiverUserNameAr, out string receiverUserNameEn);

            var mobileNotificationTemplate = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest(
              (int)templateCode,
              masterRequest.RequestTypeCode);

            var mobileNotificationTemplateDto =
                _mapper.Map<MobileNotificationTemplateDto>(mobileNotificationTemplate);

            // Creator fields come from createByEmployeeInfo in the current language. Signatory and
            // receiver fields follow the same null handling as the HR variant.
            var requestModelBaseDto = new FinancialPaymentRequestFields()
            {

                EmployeeName = createByEmployeeInfo.English_Name,
                EmployeeNameAr = createByEmployeeInfo.Arabic_Name,
                DepartmentName = createByEmployeeInfo.DepartmentName,
                DepartmentNameAr = createByEmployeeInfo.DepartmentNameAr,
                SectionName = createByEmployeeInfo.SectionName,
                SectionNameAr = createByEmployeeInfo.SectionNameAr,

                SignatoryName = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.English_Name,
                SignatoryNameAr = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.Arabic_Name,
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = signatureLink


            };

            // Both language bodies are rendered against FinancialPaymentRequestFields, so the
            // stored templates must refer only to its properties.
            mobileNotificationTemplateDto.Body = mobileNotificationTemplateDto.Body.RazorParse(requestModelBaseDto);
            mobileNotificationTemplateDto.Arabic_Body = mobileNotificationTemplateDto.Arabic_Body.RazorParse(requestModelBaseDto);
            return mobileNotificationTemplateDto;
        }
    }
}
