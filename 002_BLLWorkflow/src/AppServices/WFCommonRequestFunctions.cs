using AutoMapper;
using BLL.Workflow.Helper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using DALTATO.Firebase.FCM;
using Models.Workflow;
using SST.Dapper;
using System.Collections.Generic;
using Models.Workflow.Resource;
using SST.Exceptions;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Models.Workflow.BasicData.Dto;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// The base of the request services: the unit of work and mapper they work through, who acts,
    /// and the lookups that every request's approval track needs (the approver a step names, a
    /// delegate, the names shown in messages).
    /// </summary>
    public class WFCommonRequestFunctions
    {
        protected readonly IUnitOfWork _unitOfWork;
        protected readonly IMapper _mapper;

        public LogData LogData { get; set; }

        public WFCommonRequestFunctions(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// The approver that a track step resolved to: the user of the employee, or, with no employee,
        /// the step's own user. Null when neither is found; an employee without a user comes back with
        /// UserId 0.
        /// </summary>
        protected EmployeeDto GetEmployeeByUserType(int? employeeCode, int userTypeId, int userId)
        {
            if (employeeCode.GetValueOrDefault() == 0)
            {
                var stepUser = userId > 0 ? _unitOfWork.SecurityUserRepo.GetById(userId) : null;
                if (stepUser == null)
                    return null;
                return new EmployeeDto
                {
                    UserId = stepUser.SecurityUserCode,
                    EmployeeCode = stepUser.EmployeeCode.GetValueOrDefault(),
                    Active = stepUser.Active,
                    English_Name = stepUser.Name,
                    Arabic_Name = stepUser.Arabic_Name,
                    EMail = stepUser.Email,
                    Mobile = stepUser.Mobile
                };
            }
            var user = _unitOfWork.SecurityUserRepo.GetByEmployeeCode(employeeCode.Value);
            return new EmployeeDto
            {
                UserId = user?.SecurityUserCode ?? 0,
                EmployeeCode = employeeCode.Value,
                Active = user?.Active ?? 0,
                English_Name = user?.Name,
                Arabic_Name = user?.Arabic_Name,
                EMail = user?.Email,
                Mobile = user?.Mobile
            };
        }

        protected EmployeeDto MapFromEmpDelegation(EmployeeDelegationModel delegation)
        {
            if (delegation == null)
                return null;
            return new EmployeeDto
            {
                UserId = delegation.UserId,
                EmployeeCode = delegation.EmployeeCode,
                Active = delegation.Active,
                English_Name = delegation.Name,
                Arabic_Name = delegation.ArabicName,
                EMail = delegation.Email,
                Mobile = delegation.Mobile
            };
        }

        /// <summary>
        /// The name of a user type in the current language, for messages.
        /// </summary>
        protected string GetUserTypeName(int userTypeId)
        {
            var userType = _unitOfWork.WfCommenRepo.GetUserType(userTypeId);
            return AppConfiguration.CurrentLanguage == Languages.English ? userType?.Name : userType?.Arabic_Name;
        }

        /// <summary>
        /// The name of a user in the current language, for messages.
        /// </summary>
        protected string GetUserName(int userId)
        {
            var user = _unitOfWork.SecurityUserRepo.GetById(userId);
            return AppConfiguration.CurrentLanguage == Languages.English ? user?.Name : user?.Arabic_Name;
        }

        public SendMailData SendMailData { get; set; } = new SendMailData();

        /// <summary>
        /// Saves a request's attachments: each named file of the user's temporary folder
        /// (TempArchiveFolder/user code as 0000000) is copied into the request's folder. The
        /// temporary files are removed only when deleteOldFolderAfterSave is set, so that one upload
        /// can be saved with several requests, the last one removing it.
        /// </summary>
        protected void SaveAttachmentListFiles(List<RequestsFileDto> files, long requestId, int requestType, bool deleteOldFolderAfterSave)
        {
            string userFolder = Path.Combine(AppConfiguration.TempArchiveFolder ?? string.Empty, ConnectionManager.ActionBy.ToString("0000000"));
            string destinationPath = new LocalStorageManagement().GetWorkFlowPathAttachment(requestId, (RequestType)requestType);
            foreach (var file in files.Where(p => !string.IsNullOrEmpty(p.FileName) && Path.GetFileName(p.FileName) == p.FileName))
            {
                string sourceFile = Path.Combine(userFolder, file.FileName);
                if (!File.Exists(sourceFile))
                    continue;
                Directory.CreateDirectory(destinationPath);
                File.Copy(sourceFile, Path.Combine(destinationPath, file.FileName), true);
                if (deleteOldFolderAfterSave)
                    File.Delete(sourceFile);
            }
        }

        /// <summary>
        /// Tells the receivers that a request was deleted, when mail is on (SendMailData): the e-mail
        /// template of the code (the one for every level), rendered with the request's data.
        /// </summary>
        protected void DeletedRequestSendMail(DataToSendToForDeletedRequest data, int actionBy, List<EmployeeDto> receivers, EmailTemplateCodes templateCode)
        {
            if (!SendMailData.IsSendMail)
                return;
            var template = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)templateCode, 0, data.RequestTypeId);
            SendMailToReceivers(receivers, template, data, (RequestType)data.RequestTypeId, data.trackCode, 0, actionBy);
        }

        /// <summary>
        /// Mails a template, rendered with the model, to the receivers over SMTP.
        /// </summary>
        protected void SendMailToReceivers(List<EmployeeDto> receivers, EmailTemplate template, object model, RequestType requestType, int? trackCode, int requestCode, int actionBy)
        {
            ExtentionMethods.SendMailWithEmbeddedImagesAsync(requestType, trackCode, receivers, null, null, template.Subject, template.Body.RazorParse(model),
                requestCode, actionBy, SendMailData.IsSendMail, true).GetAwaiter().GetResult();
        }

        /// <summary>
        /// As GetEmployeeByUserType, on a client branch's database (the connection string).
        /// </summary>
        protected EmployeeDto GetEmployeeByUserType(int? employeeCode, int userTypeId, int userId, string connectionString)
        {
            var sql = "select SecurityUserCode as UserId, coalesce(EmployeeCode, 0) as EmployeeCode, Active, Name as English_Name, Arabic_Name, Email as EMail, Mobile from dbo.SecurityUser where "
                + (employeeCode.GetValueOrDefault() == 0 ? "SecurityUserCode = @Code" : "EmployeeCode = @Code");
            var parameters = new Dictionary<string, object> { { "Code", employeeCode.GetValueOrDefault() == 0 ? userId : employeeCode.Value } };
            var user = DapperDataLayer.Query<EmployeeDto>(connectionString, sql, parameters).FirstOrDefault();
            if (user == null && employeeCode.GetValueOrDefault() != 0)
                return new EmployeeDto { EmployeeCode = employeeCode.Value };
            return user;
        }

        /// <summary>
        /// The user who acts, as an addressee or signatory; null when there is no such user.
        /// </summary>
        protected EmployeeDto GetEmployeeNameByUserId(int userId)
        {
            var user = _unitOfWork.SecurityUserRepo.GetById(userId);
            if (user == null)
                return null;
            return new EmployeeDto
            {
                UserId = user.SecurityUserCode,
                EmployeeCode = user.EmployeeCode.GetValueOrDefault(),
                Active = user.Active,
                English_Name = user.Name,
                Arabic_Name = user.Arabic_Name,
                EMail = user.Email,
                Mobile = user.Mobile
            };
        }

        /// <summary>
        /// The names a message greets its receivers by: the one receiver's names, "All" (جميعاً)
        /// for several, empty for none.
        /// </summary>
        protected void GetReceiverUser(List<EmployeeDto> lstMailAddresses, out string receiverUserNameAr, out string receiverUserNameEn)
        {
            if (lstMailAddresses != null && lstMailAddresses.Count > 1)
            {
                receiverUserNameAr = "جميعاً";
                receiverUserNameEn = "All";
            }
            else if (lstMailAddresses != null && lstMailAddresses.Count == 1)
            {
                receiverUserNameAr = lstMailAddresses[0].Arabic_Name;
                receiverUserNameEn = lstMailAddresses[0].English_Name;
            }
            else
            {
                receiverUserNameAr = string.Empty;
                receiverUserNameEn = string.Empty;
            }
        }

        /// <summary>
        /// The link to a request's signature page: the site (WorkflowSiteUrl), the request type's
        /// signature page and the request code, and the user who is to sign when one is given.
        /// </summary>
        protected string GetSignatureLink(WfRequestTypeDto requestType, long masterRequestCode, int userId = 0)
        {
            var link = (AppConfiguration.WorkflowSiteUrl ?? string.Empty).TrimEnd('/') + "/" + (requestType?.SignatureUrl ?? string.Empty).Trim('/') + "/" + masterRequestCode;
            return userId > 0 ? link + "?userId=" + userId : link;
        }

        /// <summary>
        /// Sends the push notification to the devices of its users, in the current language.
        /// </summary>
        protected int SendFirebaseNotification(FirebaseNotificationCommenDto firebaseNotification)
        {
            var template = firebaseNotification.MobileNotificationTemplate ?? new MobileNotificationTemplateDto();
            var english = AppConfiguration.CurrentLanguage == Languages.English;
            var request = firebaseNotification.FirebaseRequestDataDto;
            var data = new Dictionary<string, string>
            {
                { "RequestId", request?.RequestId.ToString() },
                { "SignatureId", request?.SignatureId.ToString() },
                { "RequestType", request?.RequestType.ToString() },
                { "RequestStatus", request?.RequestStatus.ToString() }
            };
            return FcmSender.Send(_unitOfWork.SecurityUserRepo.GetMobileTokens(firebaseNotification.UserIdz), english ? template.Title : template.Arabic_Title, english ? template.Body : template.Arabic_Body, data);
        }

        /// <summary>
        /// The employee's track for the request type and its subtype (typeCode); unless
        /// onlyTypeTrack, the employee's track for the request type stands in when the subtype has
        /// none. 0 when there is no track.
        /// </summary>
        protected int GetOtherEmployeeTrack(int employeeCode, int typeCode, int requestTypeId, bool onlyTypeTrack)
        {
            int? track = _unitOfWork.OtherEmployeeTrackRepo.GetOtherEmployeeTrack(employeeCode, requestTypeId, typeCode);
            if (track == null && !onlyTypeTrack)
                track = _unitOfWork.WfEmployeeTrackRepo.GetEmployeeTrackReturnTrack(employeeCode, requestTypeId)?.TrackId;
            return track.GetValueOrDefault();
        }

        /// <summary>
        /// Refuses a request dated in a month that the payroll has closed; with
        /// checkClosingException, a user excepted for the request type may still submit it.
        /// </summary>
        protected void ValidateClosingRequest(int requestTypeId, DateTime requestDate, int actionBy, bool checkClosingException = false)
        {
            if (!_unitOfWork.WfCommenRepo.CheckPeriodClosed(requestDate.Year, requestDate.Month))
                return;
            if (checkClosingException && _unitOfWork.WfCommenRepo.CheckClosingException(requestTypeId, actionBy))
                return;
            throw new CustomException(WorkflowCommonRes.MsgPeriodClosed);
        }

        /// <summary>The uploaded file's place in the user's temporary folder.</summary>
        protected string GetWorkFlowSourceFileAttachment(string fileName)
        {
            return Path.Combine((AppConfiguration.TempArchiveFolder ?? string.Empty) + AppConfiguration.CurrentUserFolderName, fileName);
        }

        /// <summary>
        /// Mails the rendered template to the recipients, when the call asks to send mail
        /// (SendMailData.IsSendMail); with IsGeneralPassword, to the AlternateReceiveEmail setting
        /// instead.
        /// </summary>
        protected void SendRequestMail(SendCommonMailDto mail)
        {
            if (SendMailData == null || !SendMailData.IsSendMail || mail.EmailTemplateDto == null)
                return;
            List<EmployeeDto> receivers = SendMailData.IsGeneralPassword
                ? new List<EmployeeDto> { new EmployeeDto { EMail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AlternateReceiveEmail")) } }
                : mail.lstMailAddresses;
            ExtentionMethods.SendMailWithEmbeddedImagesAsync((RequestType)mail.RequestTypeId, mail.TrackCode, receivers, null, null, mail.EmailTemplateDto.Subject,
                mail.EmailTemplateDto.Body, (int)mail.RequestId, mail.ActionBy, true, true).GetAwaiter().GetResult();
        }


        /// <summary>
        /// As GetEmployeeByUserType, for a user type that names no given user.
        /// </summary>
        protected EmployeeDto GetEmployeeByUserType(int? employeeCode, int userTypeId)
        {
            return GetEmployeeByUserType(employeeCode, userTypeId, 0);
        }

        /// <summary>
        /// The mails of a signature, when mail is on (SendMailData): its decision to who added the
        /// request, the pending template to the next signer, and, once the request is decided, the
        /// after-track template to the users of the track's SendEmailAfterTrackToUserTypes (each user
        /// type resolved for the request's employee). Returns the users told after the track, whom
        /// the push notification tells too.
        /// </summary>
        protected List<int> SendSignaturedMail(SignatureMailDto mail)
        {
            var usersAfterTrack = new List<int>();
            if (!SendMailData.IsSendMail)
                return usersAfterTrack;
            var requestType = (RequestType)mail.RequestTypeId;
            SendTemplateMail(new List<EmployeeDto> { GetEmployeeNameByUserId(mail.RequestCreatedBy) }, mail.emailTemplate, requestType, mail, mail.UserId);
            if (mail.NextUserTrackCode > 0)
                SendTemplateMail(new List<EmployeeDto> { GetEmployeeNameByUserId(mail.NextUserTrackCode) }, mail.sendingEmailTemplate, requestType, mail, mail.UserId);
            var track = _unitOfWork.TrackRepo.GetById(mail.TrackCode);
            if (mail.DepartmentApproval.GetValueOrDefault() != (byte)DepartmentApproval.Pending && track != null && !string.IsNullOrEmpty(track.SendEmailAfterTrackToUserTypes))
            {
                var receivers = new List<EmployeeDto>();
                foreach (int userTypeId in track.SendEmailAfterTrackToUserTypes.Split(',').Select(int.Parse))
                {
                    var receiver = GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType(mail.EmployeeId, userTypeId), userTypeId);
                    if (receiver != null && receiver.UserId > 0)
                        receivers.Add(receiver);
                }
                SendTemplateMail(receivers, mail.emailTemplateAfterTrack, requestType, mail, mail.UserId);
                usersAfterTrack = receivers.Select(p => p.UserId).Distinct().ToList();
            }
            return usersAfterTrack;
        }

        private void SendTemplateMail(List<EmployeeDto> receivers, EmailTemplateDto template, RequestType requestType, SignatureMailDto mail, int actionBy)
        {
            receivers = receivers.Where(p => p != null).ToList();
            if (template == null || string.IsNullOrEmpty(template.Body) || receivers.Count == 0)
                return;
            if (SendMailData.IsGeneralPassword)
            {
                var alternateReceiveEmail = Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(nameof(ConfigParameterEnum.AlternateReceiveEmail)));
                receivers.ForEach(p => p.EMail = alternateReceiveEmail);
            }
            ExtentionMethods.SendMailWithEmbeddedImagesAsync(requestType, mail.TrackCode, receivers, null, null, template.Subject, template.Body,
                (int)mail.RequestId, actionBy, SendMailData.IsSendMail, true).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The push notifications of a signature: its template to who added the request and to the
        /// next signer, and, once the request is decided, the after-track template to the users told
        /// after the track. Returns how many went out.
        /// </summary>
        protected int SendFirebaseNotificationSig(FirebaseNotificationCommenDto firebaseNotification)
        {
            firebaseNotification.UserIdz = new List<int> { firebaseNotification.AddBy, firebaseNotification.NextUserId }.Where(p => p > 0).Distinct().ToList();
            int sent = SendFirebaseNotification(firebaseNotification);
            if (firebaseNotification.MobileNotificationTemplateAfterTrack != null && firebaseNotification.UsersNotifAfterTrack != null && firebaseNotification.UsersNotifAfterTrack.Count > 0)
            {
                firebaseNotification.UserIdz = firebaseNotification.UsersNotifAfterTrack;
                firebaseNotification.MobileNotificationTemplate = firebaseNotification.MobileNotificationTemplateAfterTrack;
                sent += SendFirebaseNotification(firebaseNotification);
            }
            return sent;
        }

        /// <summary>
        /// Copies a decided request into payroll (ISyncWithPayRollRepo), from the current branch's
        /// database into its payroll database.
        /// </summary>
        protected void SyncWithPayRollRepo(RequestsSignatureModel request)
        {
            _unitOfWork.SyncWithPayRollRepo.SyncRequestWithPayRoll(request.RequestTypeCode, ConnectionManager.BranchConnectionString, ConnectionManager.PayrollConnectionString,
                (byte)request.MainType, request.RequestCode.GetValueOrDefault());
        }

    }
}
