using AutoMapper;
using BLL.Workflow.Helper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.Resource;
using SST.Exceptions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Mail;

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

        public SendMailData SendMailData { get; set; }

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

        /// <summary>The uploaded file's place in the user's temporary folder.</summary>
        protected string GetWorkFlowSourceFileAttachment(string fileName)
        {
            return Path.Combine((AppConfiguration.TempArchiveFolder ?? string.Empty) + AppConfiguration.CurrentUserFolderName, fileName);
        }

        /// <summary>
        /// Moves the uploaded files from the user's temporary folder into the request's attachment
        /// folder; with deleteOldFiles, the folder keeps only these files.
        /// </summary>
        protected void SaveAttachmentListFiles(List<RequestsFileDto> files, long requestId, int requestType, bool deleteOldFiles)
        {
            if (files == null || !files.Any())
                return;
            string folder = new LocalStorageManagement().GetWorkFlowPathAttachment(requestId, (RequestType)requestType);
            Directory.CreateDirectory(folder);
            foreach (RequestsFileDto file in files)
            {
                string source = GetWorkFlowSourceFileAttachment(file.FileName);
                if (File.Exists(source))
                    File.Copy(source, Path.Combine(folder, Path.GetFileName(file.FileName)), true);
            }
            if (deleteOldFiles)
            {
                foreach (string stored in Directory.GetFiles(folder).Where(p => !files.Any(f => Path.GetFileName(f.FileName) == Path.GetFileName(p))))
                    File.Delete(stored);
            }
        }

        /// <summary>The link of the request's signature page (setting WorkflowUrl + the type's SignatureUrl).</summary>
        protected string GetSignatureLink(WfRequestTypeDto requestType, long requestId, int userId = 0)
        {
            string link = AppConfiguration.Configuration["WorkflowUrl"] + requestType?.SignatureUrl + "?id=" + requestId;
            return userId > 0 ? link + "&userId=" + userId : link;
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
            List<string> addresses = SendMailData.IsGeneralPassword
                ? new List<string> { Convert.ToString(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey("AlternateReceiveEmail")) }
                : mail.lstMailAddresses.Where(p => p != null && !string.IsNullOrEmpty(p.EMail)).Select(p => p.EMail).ToList();
            if (!addresses.Any())
                return;
            using var message = new MailMessage { From = new MailAddress(AppConfiguration.Configuration["Smtp:From"]), Subject = mail.EmailTemplateDto.Subject, Body = mail.EmailTemplateDto.Body, IsBodyHtml = true };
            addresses.ForEach(p => message.To.Add(p));
            using var client = new SmtpClient(AppConfiguration.Configuration["Smtp:Host"], Convert.ToInt32(AppConfiguration.Configuration["Smtp:Port"] ?? "25"));
            client.Send(message);
        }

        /// <summary>Mails the recipients that the request was deleted, with the template of the code.</summary>
        protected void DeletedRequestSendMail(DataToSendToForDeletedRequest data, int actionBy, List<EmployeeDto> lstMailAddresses, EmailTemplateCodes emailTemplateCode)
        {
            EmailTemplateDto template = _mapper.Map<EmailTemplateDto>(_unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, 0, null, 0, 0));
            if (template != null)
                template.Body = template.Body.RazorParse(data);
            SendRequestMail(new SendCommonMailDto
            {
                EmailTemplateDto = template,
                ActionBy = actionBy,
                lstMailAddresses = lstMailAddresses,
                TrackCode = data.trackCode,
                RequestTypeId = data.RequestTypeId
            });
        }

        /// <summary>
        /// Hands the notification to the push service; that server can't be had here, so each
        /// user's notification is written to the trace listeners.
        /// </summary>
        protected void SendFirebaseNotification(FirebaseNotificationCommenDto notification)
        {
            foreach (int userId in notification.UserIdz ?? new List<int>())
                Trace.WriteLine($"notification to user {userId}: {notification.MobileNotificationTemplate?.Body}");
        }
    }
}
