/*
 * Builds rendered notification email templates for training course, helpdesk and health
 * certificate requests, looks up a salary-advance follow-up record in the payroll database, and
 * routes generic template requests by request type. Each template method reloads the request by
 * its code, maps it to a request DTO and resolves the creator as requester with their employee
 * info. It then picks a template, either by the after-track code or by emptype and the employee
 * level. Finally it renders Body and MessageTemplate through RazorParse with a request-specific
 * fields object and may append the employee name to the subject. The payroll lookup composes a
 * base SQL join from GetEmployeeSalaryAdvance, adds a parameterised filter and runs it through
 * Dapper.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Dapper;
using Microsoft.EntityFrameworkCore.Internal;
using Quartz.Util;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.BasicData.Dto.CarReserv;
using Models.Workflow.BasicData.Dto.ITServises;
using Models.Workflow.BasicData.Dto.UpgradeConnection;
using Models.Workflow.CarReservRequests;
using Models.Workflow.Helpdesk;
using Models.Workflow.ITServicesRequests;
using Models.Workflow.ITServicesRequests.Dto;
using Models.Workflow.NacraRequests.Dto;
using Models.Workflow.ReportDto;
using Models.Workflow.TransferRequest.Dto;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RazorEngine;
using RazorEngine.Templating;
using SST.Dapper;
using SST.ExtensionMethods;
using SST.SST.ExtensionMethods;
using SST.Tafqit;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static DAL.Workflow.Models.PoliticalAndMuseumTeamOutPutRepo;

namespace BLL.Workflow.AppServices
{
    public partial class MasterRequestsAppService : WFCommonRequestFunctions, IMasterRequestsAppService, ILogData
    {
        #region TrainingCourseRequest

        /// <summary>
        /// Only MasterRequestCode is read from the incoming masterRequest; every other value comes
        /// from the details reloaded below. A non-null afterTrackEmailTemplateCode overrides the
        /// emptype-based template choice.
        /// </summary>
        public EmailTemplateDto GetEmailTemplateForTrainingCourseRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null)
        {

            // GetValueOrDefault turns a null request code into 0 before the repository lookup.
            var data = _unitOfWork.TrainingCourseRequestRepo.GetDetails(masterRequest.MasterRequestCode.GetValueOrDefault());
            // The parameter is overwritten with the mapped repository data, so all later fields
            // come from the stored request and not from the caller's object.
            masterRequest = _mapper.Map<WfMasterRequestDto>(data);
            //حالة وجود تعديل على الخطة التدريبية ستكون البيانات محفوظة ضمن الطلب الرئيسي لا الفرعي
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                // Clearing ParentRequestNavigation afterwards leaves the DTO carrying only the
                // copied course collection, so later code reads courses from one place whether or
                // not the request is a child (MainType > 0).
                masterRequest.TrainingCourseRequestNavigation = masterRequest.ParentRequestNavigation.TrainingCourseRequestNavigation;
                masterRequest.ParentRequestNavigation = null;
            }
            // Resolves the creator's employee code as an employee of type Muwathaf from CreatedBy,
            // with 0 as the first argument; the result is cast to int? for GetEmployeeByUserType.
            var creatoredEmpCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)WFEmployeeTypes.Muwathaf, masterRequest.CreatedBy);
            var requester = GetEmployeeByUserType((int?)creatoredEmpCode, (int)WFEmployeeTypes.Muwathaf, masterRequest.CreatedBy);
            // The signature fields built below are filled from requester, not from
            // signatoryEmployee, whether or not a signatory was passed in.
            if (signatoryEmployee == null)
            {
                signatoryEmployee = new EmployeeDto();
                signatoryEmployee = requester; //move to signatory Empoloyee to send email without signature
            }
            // The info is fetched in the current application language and feeds three later steps:
            // the LevelCode for the template lookup, the employee fields, and the subject suffix.
            var empInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requester.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage);
            EmailTemplateCodes emailTemplateCode;
            // The byte emptype is compared with int casts of EmpType. GovernmentSupport and
            // ProjectSupport get their own submission templates, and any other value, including 0,
            // falls through to the manager template.
            switch (emptype)
            {
                case (int)EmpType.GovernmentSupport:
                    emailTemplateCode = EmailTemplateCodes.SubmittingNewRequestToGovernmentSupport;
                    break;
                case (int)EmpType.ProjectSupport:
                    emailTemplateCode = EmailTemplateCodes.SubmittingNewRequestToProjectSupport;
                    break;
                default:
                    emailTemplateCode = EmailTemplateCodes.SubmittingNewRequestToManager;
                    break;
            }
            EmailTemplate EmailTemplatedata = null;
            // An after-track code is looked up by code alone, ignoring the employee level.
            // Otherwise the template is chosen by the computed code and the employee's LevelCode,
            // where a null level becomes 0.
            if (afterTrackEmailTemplateCode != null)
            {
                EmailTemplatedata = _unitOfWork.WfCommenRepo.GetEmailTemplateByCode((int)afterTrackEmailTemplateCode);
            }
            else
            {
                EmailTemplatedata = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, empInfo.LevelCode.GetValueOrDefault());
            }
            // Rendering below writes into this mapped DTO rather than into the template entity.
            var emailTemplate = _mapper.Map<EmailTemplateDto>(EmailTemplatedata);
            // Fills the Arabic and English receiver names for the template from lstMailAddresses
            // through the two out parameters.
            GetReceiverUser(lstMailAddresses, out var toUser, out var toUserEn);
            // The signature link is built from the request type navigation and the request code,
            // with 0 as the last argument.
            var signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault(), 0);
            // Course names are de-duplicated, then numbered from 1 inside an HTML list. For
            // example, courses A, A, B render as <ul><li>1- A</li><li>2- B</li></ul>. English and
            // Arabic names are de-duplicated separately, so the two lists can differ in length. A
            // null RequestDate formats as 0001-01-01 (yyyy-MM-dd) and 01-01-0001 (dd-MM-yyyy).
            var fields = new TrainingCourseRequestFields
            {
                CourseNameEn = "<ul>" + string.Join("", masterRequest.TrainingCourseRequestNavigation
                                                                .Select(x => x.CourseNavigation.Name).Distinct()
                                                                .Select((name, index) => $"<li>{index + 1}- {name}</li>")) + "</ul>",
                CourseNameAr = "<ul>" + string.Join("", masterRequest.TrainingCourseRequestNavigation
                                                                .Select(x => x.CourseNavigation.Arabic_Name).Distinct()
                                                                .Select((name, index) => $"<li>{index + 1}- {name}</li>")) + "</ul>",
                RequestDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDateEn = masterRequest.RequestDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                SignatoryName = requester != null ? requester.English_Name : "",
                SignatoryNameAr = requester != null ? requester.Arabic_Name : "",
                ReceiverUserNameAr = toUser,
                ReceiverUserNameEn = toUserEn,
                SignatureLink = signatureLink,
                EmployeeName = empInfo.English_Name,
                EmployeeNameAr = empInfo.Arabic_Name,
                DepartmentName = empInfo.DepartmentName,
                DepartmentNameAr = empInfo.DepartmentNameAr,
                SectionName = empInfo.SectionName,
                SectionNameAr = empInfo.SectionNameAr,
                PositionName = empInfo.PositionName,
                PositionNameAr = empInfo.PositionNameAr,
                EmployeeCode = empInfo.EmployeeCode.ToString(),
            };
            // The body is rendered as a Razor template against the fields object. MessageTemplate
            // is rendered only when non-empty and then stripped of HTML, giving a plain-text
            // variant of the same data.
            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.RazorParse(fields);
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.HTMLStripper();
            }

            // Name codes append the employee's Arabic or English name after a space. Any other
            // code leaves appendText empty, so the subject still gains a trailing space. For
            // example, Subject "New request" with AppendEmployeeEnglishName becomes "New request "
            // followed by the English name.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string appendText = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.AppendEmployeeArabicName:
                        appendText = empInfo.Arabic_Name;
                        break;
                    case SubjectAppendItems.AppendEmployeeEnglishName:
                        appendText = empInfo.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + ' ' + appendText;
            }
            // The returned DTO holds the rendered body, the optional plain message and the
            // possibly extended subject.
            return emailTemplate;
        }

        #endregion

        #region HelpdeskRequest

        /// <summary>
        /// Follows the same flow as the training course template: reload, parent swap, requester
        /// lookup, template choice, Razor rendering and subject append. It uses the
        /// _HelpdeskRequest template codes, and its fields carry only the common request,
        /// signatory, receiver and employee values, with no helpdesk-specific details.
        /// </summary>
        public EmailTemplateDto GetEmailTemplateForHelpdeskRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null)
        {

            // A null MasterRequestCode becomes 0 for the helpdesk repository lookup, and the
            // mapped result replaces the parameter.
            var data = _unitOfWork.HelpdeskRequestRepo.GetDetails(masterRequest.MasterRequestCode.GetValueOrDefault());
            masterRequest = _mapper.Map<WfMasterRequestDto>(data);
            // For a child request (MainType > 0), the helpdesk data is taken from the parent
            // request and the parent navigation is then dropped.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.HelpdeskRequestNavigation = masterRequest.ParentRequestNavigation.HelpdeskRequestNavigation;
                masterRequest.ParentRequestNavigation = null;
            }
            var creatoredEmpCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)WFEmployeeTypes.Muwathaf, masterRequest.CreatedBy);
            var requester = GetEmployeeByUserType((int?)creatoredEmpCode, (int)WFEmployeeTypes.Muwathaf, masterRequest.CreatedBy);
            if (signatoryEmployee == null)
            {
                signatoryEmployee = new EmployeeDto();
                signatoryEmployee = requester; //move to signatory Empoloyee to send email without signature
            }
            var empInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requester.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage);
            EmailTemplateCodes emailTemplateCode;
            // GovernmentSupport and ProjectSupport map to their helpdesk-specific templates, and
            // every other emptype value uses the manager helpdesk template.
            switch (emptype)
            {
                case (int)EmpType.GovernmentSupport:
                    emailTemplateCode = EmailTemplateCodes.SubmittingNewRequestToGovernmentSupport_HelpdeskRequest;
                    break;
                case (int)EmpType.ProjectSupport:
                    emailTemplateCode = EmailTemplateCodes.SubmittingNewRequestToProjectSupport_HelpdeskRequest;
                    break;
                default:
                    emailTemplateCode = EmailTemplateCodes.SubmittingNewRequestToManager_HelpdeskRequest;
                    break;
            }
            EmailTemplate EmailTemplatedata = null;
            // An after-track code is fetched by code only; otherwise the lookup uses the chosen
            // code and the employee level, with null treated as 0.
            if (afterTrackEmailTemplateCode != null)
            {
                EmailTemplatedata = _unitOfWork.WfCommenRepo.GetEmailTemplateByCode((int)afterTrackEmailTemplateCode);
            }
            else
            {
                EmailTemplatedata = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, empInfo.LevelCode.GetValueOrDefault());
            }
            var emailTemplate = _mapper.Map<EmailTemplateDto>(EmailTemplatedata);
            GetReceiverUser(lstMailAddresses, out var toUser, out var toUserEn);
            var signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault(), 0);
            // Besides the employee info, only the dates, signatory, receiver and signature link
            // are exposed to the template. A null RequestDate renders as the minimum date.
            var fields = new HelpdeskRequestFields
            {
                RequestDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDateEn = masterRequest.RequestDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                SignatoryName = requester != null ? requester.English_Name : "",
                SignatoryNameAr = requester != null ? requester.Arabic_Name : "",
                ReceiverUserNameAr = toUser,
                ReceiverUserNameEn = toUserEn,
                SignatureLink = signatureLink,
                EmployeeName = empInfo.English_Name,
                EmployeeNameAr = empInfo.Arabic_Name,
                DepartmentName = empInfo.DepartmentName,
                DepartmentNameAr = empInfo.DepartmentNameAr,
                SectionName = empInfo.SectionName,
                SectionNameAr = empInfo.SectionNameAr,
                PositionName = empInfo.PositionName,
                PositionNameAr = empInfo.PositionNameAr,
                EmployeeCode = empInfo.EmployeeCode.ToString(),
            };
            // Same rendering order as the other templates: body first, then the optional message
            // template rendered and HTML-stripped.
            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.RazorParse(fields);
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.HTMLStripper();
            }

            // Subject extension follows the same rule: a space plus the chosen name, or just a
            // space for an unrecognised code.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string appendText = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.AppendEmployeeArabicName:
                        appendText = empInfo.Arabic_Name;
                        break;
                    case SubjectAppendItems.AppendEmployeeEnglishName:
                        appendText = empInfo.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + ' ' + appendText;
            }
            return emailTemplate;
        }

        #endregion



        #region HealthCertificateRequest

        /// <summary>
        /// Same flow as the other templates, using the _HealthCertificateRequest template codes,
        /// with extra fields for the current and previous certificate taken from a single health
        /// certificate record.
        /// </summary>
        public EmailTemplateDto GetEmailTemplateForHealthCertificateRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null)
        {


            // The health certificate repository supplies the details, and a null request code is
            // looked up as 0.
            var data = _unitOfWork.HealthCertificateRequestRepo.GetDetails(masterRequest.MasterRequestCode.GetValueOrDefault());
            masterRequest = _mapper.Map<WfMasterRequestDto>(data);
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                // HealthCertificateRequestNavigations is a single record read by property below;
                // for a child request it is copied from the parent before the parent navigation is
                // cleared.
                masterRequest.HealthCertificateRequestNavigations = masterRequest.ParentRequestNavigation.HealthCertificateRequestNavigations;
                masterRequest.ParentRequestNavigation = null;
            }
            var creatoredEmpCode = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)WFEmployeeTypes.Muwathaf, masterRequest.CreatedBy);
            var requester = GetEmployeeByUserType((int?)creatoredEmpCode, (int)WFEmployeeTypes.Muwathaf, masterRequest.CreatedBy);
            if (signatoryEmployee == null)
            {
                signatoryEmployee = new EmployeeDto();
                signatoryEmployee = requester; //move to signatory Empoloyee to send email without signature
            }
            var empInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(requester.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage);
            EmailTemplateCodes emailTemplateCode;
            // The three-way template choice matches the other request types, using the health
            // certificate variants of the codes.
            switch (emptype)
            {
                case (int)EmpType.GovernmentSupport:
                    emailTemplateCode = EmailTemplateCodes.SubmittingNewRequestToGovernmentSupport_HealthCertificateRequest;
                    break;
                case (int)EmpType.ProjectSupport:
                    emailTemplateCode = EmailTemplateCodes.SubmittingNewRequestToProjectSupport_HealthCertificateRequest;
                    break;
                default:
                    emailTemplateCode = EmailTemplateCodes.SubmittingNewRequestToManager_HealthCertificateRequest;
                    break;
            }
            EmailTemplate EmailTemplatedata = null;
            // The after-track override skips the level-based lookup here as well.
            if (afterTrackEmailTemplateCode != null)
            {
                EmailTemplatedata = _unitOfWork.WfCommenRepo.GetEmailTemplateByCode((int)afterTrackEmailTemplateCode);
            }
            else
            {
                EmailTemplatedata = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, empInfo.LevelCode.GetValueOrDefault());
            }
            var emailTemplate = _mapper.Map<EmailTemplateDto>(EmailTemplatedata);
            GetReceiverUser(lstMailAddresses, out var toUser, out var toUserEn);
            var signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault(), 0);
            // Certificate type names use ?. and become null when no type is linked.
            // EndTrainingDate stays null when missing, while the issue, expiry and all old dates
            // use GetValueOrDefault, so a missing value renders as 0001-01-01.
            var fields = new HealthCertificateRequestFields
            {
                HealthCertificateTypeEnglish_Name = masterRequest.HealthCertificateRequestNavigations.HealthCertificateTypeCodeNavigation?.Name,
                HealthCertificateTypeArabic_Name = masterRequest.HealthCertificateRequestNavigations.HealthCertificateTypeCodeNavigation?.Arabic_Name,
                CardNumber = masterRequest.HealthCertificateRequestNavigations.CardNumber,
                IssueDate = masterRequest.HealthCertificateRequestNavigations.IssueDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                ExpireDate = masterRequest.HealthCertificateRequestNavigations.ExpireDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                IssuePlace = masterRequest.HealthCertificateRequestNavigations.IssuePlace,
                EndTrainingDate = masterRequest.HealthCertificateRequestNavigations.EndTrainingDate == null ? null : masterRequest.HealthCertificateRequestNavigations.EndTrainingDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                OldCardNumber = masterRequest.HealthCertificateRequestNavigations.OldCardNumber,
                OldIssueDate = masterRequest.HealthCertificateRequestNavigations.OldIssueDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                OldExpireDate = masterRequest.HealthCertificateRequestNavigations.OldExpireDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                OldIssuePlace = masterRequest.HealthCertificateRequestNavigations.OldIssuePlace,
                OldEndTrainingDate = masterRequest.HealthCertificateRequestNavigations.OldEndTrainingDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDateEn = masterRequest.RequestDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                SignatoryName = requester != null ? requester.English_Name : "",
                SignatoryNameAr = requester != null ? requester.Arabic_Name : "",
                ReceiverUserNameAr = toUser,
                ReceiverUserNameEn = toUserEn,
                SignatureLink = signatureLink,
                EmployeeName = empInfo.English_Name,
                EmployeeNameAr = empInfo.Arabic_Name,
                DepartmentName = empInfo.DepartmentName,
                DepartmentNameAr = empInfo.DepartmentNameAr,
                SectionName = empInfo.SectionName,
                SectionNameAr = empInfo.SectionNameAr,
                PositionName = empInfo.PositionName,
                PositionNameAr = empInfo.PositionNameAr,
                EmployeeCode = empInfo.EmployeeCode.ToString(),
            };
            // The body is rendered with the certificate fields, and the plain-text message is
            // produced only when a message template exists.
            emailTemplate.Body = emailTemplate.Body.RazorParse(fields);
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.RazorParse(fields);
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.HTMLStripper();
            }

            // The employee name is appended to the subject according to SubjectAppendCode, as in
            // the other request types.
            if (emailTemplate.SubjectAppendCode != null)
            {
                string appendText = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.AppendEmployeeArabicName:
                        appendText = empInfo.Arabic_Name;
                        break;
                    case SubjectAppendItems.AppendEmployeeEnglishName:
                        appendText = empInfo.English_Name;
                        break;
                }
                emailTemplate.Subject = emailTemplate.Subject + ' ' + appendText;
            }
            return emailTemplate;
        }
        #endregion


        #region MasterRequestEmailTemplate 
        /// <summary>
        /// Returns the first liquidation-of-dues row for the given employee and follow-request code
        /// from the payroll database, or null when none matches.
        /// </summary>
        public FollowRequestSalaryAdvanceOutPutGridDto GetFollowRequestSalaryAdvance(EmployeeFollowRequestSearchDto searchDto)
        {
            var sql = GetEmployeeSalaryAdvance();
            // The filter is appended after the join text that GetEmployeeSalaryAdvance builds.
            // Both values are bound as named Dapper parameters rather than written into the SQL.
            sql = sql.AppendLine(" where EmployeeCode=@EmployeeCode and  FollowRequestCode=@FollowRequestCode  ");
            var parameters = new Dictionary<string, object>
            {
                { "EmployeeCode", searchDto.EmployeeCode },
                { "FollowRequestCode", searchDto.FollowRequestCode }
            };

            // Runs against the payroll connection string rather than the workflow context;
            // FirstOrDefault yields null for an empty result.
            return SST.Dapper.DapperDataLayer.Query<FollowRequestSalaryAdvanceOutPutGridDto>(ApplicationContext.ConnectionManager.PayrollConnectionString, sql.ToString(), parameters).FirstOrDefault();

        }
        /// <summary>
        /// Builds the select and inner join without a WHERE clause so callers can append their own
        /// filter. The current language id is embedded as an integer literal, and the CASE picks
        /// duesType.Arabic_Name when it equals the Arabic language value and Name otherwise,
        /// aliased DuesTypeName.
        /// </summary>
        private static StringBuilder GetEmployeeSalaryAdvance()
        {
            int currentLanguageId = (int)ApplicationContext.AppConfiguration.CurrentLanguage;
            StringBuilder sql = new StringBuilder();
            sql = sql.AppendLine(" select Serial,EmployeeCode,FormPeriodDate,ToPeriodDate,LiquidationTypeDescription, ")
                    .AppendLine(" VacFormPeriodDate,VacToPeriodDate,FinalAmount,LiquidationDate , FollowRequestCode , ")
                    .AppendLine($"   case when {currentLanguageId} = {(int)ApplicationLanguages.Arabic} then duesType.Arabic_Name else duesType.Name end as DuesTypeName ")
                    .AppendLine("  from LiquidationOfEmployeeDues  ")
                    .AppendLine("  inner join LiquidationOfEmployeeDuesTypes as duesType ")
                    .AppendLine("   on  LiquidationOfEmployeeDues.LiquidationOfEmployeeDuesTypeCode=duesType.LiquidationOfEmployeeDuesTypeCode ");
            return sql;
        }


        /// <summary>
        /// Only HR_Transfer requests are rendered, through GetEmailTemplateForTransferRequest,
        /// which receives templateStatus, branchId and the after-track code. Every other request
        /// type gets a new, empty EmailTemplateDto.
        /// </summary>
        public EmailTemplateDto GetEmailTemplate(WfMasterRequestDto masterRequest, byte templateStatus, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int branchId = 0, int? afterTrackEmailTemplateCode = null)
        {
            if (masterRequest.RequestTypeCode == (byte)AdministrativeRequestTypes.HR_Transfer)
                return GetEmailTemplateForTransferRequest(masterRequest, templateStatus, signatoryEmployee, lstMailAddresses, branchId, afterTrackEmailTemplateCode);
            else
                return new EmailTemplateDto();
        }
        #endregion MasterRequestEmailTemplate 
    }
}
