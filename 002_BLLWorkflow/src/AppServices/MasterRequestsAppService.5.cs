/*
 * Builds the email template that announces a pending workflow request, with one method for each of
 * five request kinds: transfer, financial payment, HR financial payment, back to work and new job.
 * Each method follows the same path. It reloads the request by code from that kind's repository
 * and copies child details up from the parent when MainType is above zero. It then resolves the
 * creator's managerial deputy as the fallback signatory and picks a template code from emptype,
 * unless an after-track template code overrides it. Finally it fills the body and message template
 * from a fields object built for that kind and may append an employee name to the subject. Each
 * method relies on _unitOfWork, _mapper, GetEmployeeByUserType, GetReceiverUser and
 * GetSignatureLink, none of which are declared here.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.EmployeeFinancialAgreementRequests;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.HumanResourcesRequests.Dto;
using Models.Workflow.ProbationPeriodEvaluationRequests.Dto;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.TasksRelatedRequests;
using SharedKernel.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// Inherits from IMasterRequestsAppService containing all the methods required for
    /// Master Request Forms
    /// </summary>
    public partial class MasterRequestsAppService : WFCommonRequestFunctions,
        IMasterRequestsAppService, ILogData
    {
        /// <summary>
        /// Builds the pending-transfer email for masterRequest. The request is reloaded from
        /// TransferRequestFromDepartmentRepo, so the caller only needs MasterRequestCode set on the
        /// argument. The template level and the name fields come from the request's own
        /// EmployeeCode; the other methods here use the managerial deputy's code instead. A missing
        /// signatoryEmployee falls back to the deputy. Passing afterTrackEmailTemplateCode skips
        /// the emptype-based choice and loads that template directly.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForTransferRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null)
        {
            //get data for the request
            //if all fine ,then call GetEmailTemplate()
            masterRequest = _mapper.Map<WfMasterRequest, WfMasterRequestDto>(_unitOfWork.TransferRequestFromDepartmentRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));
            // For a record with MainType above zero, the transfer details are taken from
            // ParentRequestNavigation and the parent link is then cleared. Later code can then
            // read TransferRequestNavigations straight from masterRequest.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.TransferRequestNavigations = masterRequest.ParentRequestNavigation.TransferRequestNavigations;
                masterRequest.ParentRequestNavigation = null;
            }
            // The deputy is found in two steps: GetEmployeeType works out a user type for the
            // ManagerialDeputy role and the request's creator, and GetEmployeeByUserType turns
            // that type into an employee.
            var type = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)PreDefinedRole.ManagerialDeputy, masterRequest.CreatedBy, string.Empty, string.Empty);
            var ManagerialDeputy = GetEmployeeByUserType(type, (int)PreDefinedRole.ManagerialDeputy, masterRequest.CreatedBy);
            // A caller that passes no signatory gets the managerial deputy in its place. The new
            // EmployeeDto is replaced at once, so signatoryEmployee ends up null whenever the
            // deputy lookup returned null.
            if (signatoryEmployee == null)
            {
                signatoryEmployee = new EmployeeDto();
                signatoryEmployee = ManagerialDeputy;
            }
            // A null EmployeeCode becomes 0 through GetValueOrDefault, and that 0 is passed on as
            // the employee to look up.
            EmployeeInfo employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(masterRequest.EmployeeCode.GetValueOrDefault(), AppConfiguration.CurrentLanguage, 0);

            // The default is the master-pending template. Each of the three checks compares the
            // same emptype value, so at most one of them replaces it. For example,
            // SeniorFormEmployee gives TransferSeniorPending, and any emptype outside the three
            // keeps TransferMasterPending.
            EmailTemplateCodes emailTemplateCode = EmailTemplateCodes.TransferMasterPending;
            if (emptype == (byte)EmployeeType.SeniorFormEmployee)
            {
                emailTemplateCode = EmailTemplateCodes.TransferSeniorPending;
            }
            if (emptype == (byte)EmployeeType.RequestedEmployee)
            {
                emailTemplateCode = EmailTemplateCodes.TransferRequestedPending;
            }
            if (emptype == (byte)EmployeeType.Employee)
            {
                emailTemplateCode = EmailTemplateCodes.TransferSignatoryPending;
            }

            EmailTemplate emailTemplate = null;
            // An explicit after-track code wins and is fetched by code alone. Otherwise the
            // template is looked up by the chosen code and the employee's level, with a null
            // LevelCode sent as 0.
            if (afterTrackEmailTemplateCode != null)
            {
                emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplateByCode(afterTrackEmailTemplateCode.GetValueOrDefault());
            }
            else
            {
                emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, employeeInfo.LevelCode.GetValueOrDefault(), null, 0, 0);
            }




            // The template entity is mapped to the DTO that is returned. All the following edits
            // are made on this DTO and not on the stored template.
            var returnDto = _mapper.Map<EmailTemplateDto>(emailTemplate);

            // GetReceiverUser works out the receiver's Arabic and English names from
            // lstMailAddresses for use in the body.
            GetReceiverUser(lstMailAddresses, out string ReceiverUserNameAr, out string ReceiverUserNameEn);
            // The link is built from the request type navigation and the request code, with 0
            // passed as the third argument.
            string signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault(), 0);
            // The transfer date is formatted as yyyy-MM-dd; a null RequestDate becomes the default
            // DateTime rather than an empty string. The signatory null checks yield empty names
            // when neither the argument nor the deputy lookup supplied an employee.
            TransferRequestFields transferRequestFields = new TransferRequestFields
            {
                EmployeeName = employeeInfo.English_Name,
                EmployeeNameAr = employeeInfo.Arabic_Name,
                DepartmentName = employeeInfo.DepartmentName,
                DepartmentNameAr = employeeInfo.DepartmentNameAr,
                SectionName = employeeInfo.SectionName,
                SectionNameAr = employeeInfo.SectionNameAr,
                TransferDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameAr = ReceiverUserNameAr,
                ReceiverUserNameEn = ReceiverUserNameEn,
                SignatureLink = signatureLink
            };

            // The body is rendered with the transfer fields, so the fields object must be fully
            // populated before this call.
            returnDto.Body = returnDto.Body.RazorParse(transferRequestFields);

            // The message template is optional. It is rendered only when it holds text, and the
            // result is then passed through HTMLStripper.
            if (!string.IsNullOrEmpty(returnDto.MessageTemplate))
            {
                returnDto.MessageTemplate = returnDto.MessageTemplate.RazorParse(transferRequestFields);
                returnDto.MessageTemplate = returnDto.MessageTemplate.HTMLStripper();
            }

            // SubjectAppendCode is set on the template and tells which of the employee's names to
            // add. Even when the code matches neither case, a single space is still appended; for
            // example, subject "Pending" becomes "Pending ".
            if (returnDto.SubjectAppendCode.HasValue)
            {
                //subject msg
                string subjectAppend = string.Empty;
                // The stored numeric code is cast to SubjectAppendItems, so values outside the two
                // handled members fall to the default branch.
                var res = (SubjectAppendItems)returnDto.SubjectAppendCode.Value;
                switch (res)
                {
                    case SubjectAppendItems.EmployeeArabic:
                        subjectAppend = employeeInfo.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeEnglish:
                        subjectAppend = employeeInfo.English_Name;
                        break;
                    default:
                        break;
                }
                returnDto.Subject = returnDto.Subject + " " + subjectAppend;
            }
            return returnDto;

        }

        /// <summary>
        /// Builds the pending financial-payment email the same way, reloading the request from
        /// FinancialPaymentRequestRepo. Here employeeInfo describes the managerial deputy rather
        /// than the request's employee, so the name, department and section fields, the template
        /// level and any subject suffix all come from the deputy.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForFinancialPaymentRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null)
        {
            //get data for the request
            //if all fine ,then call GetEmailTemplate()
            masterRequest = _mapper.Map<WfMasterRequest, WfMasterRequestDto>(_unitOfWork.FinancialPaymentRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));
            // For a record with MainType above zero, the financial payment details are taken from
            // the parent record and the parent link is then cleared.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.FinancialPaymentRequestNavigations = masterRequest.ParentRequestNavigation.FinancialPaymentRequestNavigations;
                masterRequest.ParentRequestNavigation = null;
            }
            var type = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)PreDefinedRole.ManagerialDeputy, masterRequest.CreatedBy, string.Empty, string.Empty);
            var ManagerialDeputy = GetEmployeeByUserType(type, (int)PreDefinedRole.ManagerialDeputy, masterRequest.CreatedBy);

            if (signatoryEmployee == null)
            {
                signatoryEmployee = new EmployeeDto();
                signatoryEmployee = ManagerialDeputy;
            }

            // ManagerialDeputy.EmployeeCode is read without a null check, so this line needs the
            // deputy lookup to have returned an employee.
            EmployeeInfo employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(ManagerialDeputy.EmployeeCode, AppConfiguration.CurrentLanguage, 0);

            // The template code is chosen from emptype as in the transfer method, using the
            // FinancialPayment family of codes; unmatched emptype values keep
            // FinancialPaymentMasterPending.
            EmailTemplateCodes emailTemplateCode = EmailTemplateCodes.FinancialPaymentMasterPending;
            if (emptype == (byte)EmployeeType.SeniorFormEmployee)
            {
                emailTemplateCode = EmailTemplateCodes.FinancialPaymentSeniorPending;
            }
            if (emptype == (byte)EmployeeType.RequestedEmployee)
            {
                emailTemplateCode = EmailTemplateCodes.FinancialPaymentRequestedPending;
            }
            if (emptype == (byte)EmployeeType.Employee)
            {
                emailTemplateCode = EmailTemplateCodes.FinancialPaymentSignatoryPending;
            }


            EmailTemplate emailTemplate = null;
            // An after-track code again overrides the emptype choice. The level-based lookup uses
            // the deputy's LevelCode, with null sent as 0.
            if (afterTrackEmailTemplateCode != null)
            {
                emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplateByCode(afterTrackEmailTemplateCode.GetValueOrDefault());
            }
            else
            {
                emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, employeeInfo.LevelCode.GetValueOrDefault(), null, 0, 0);
            }


            var returnDto = _mapper.Map<EmailTemplateDto>(emailTemplate);

            GetReceiverUser(lstMailAddresses, out string ReceiverUserNameAr, out string ReceiverUserNameEn);
            string signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault(), 0);

            // These fields carry no request date. They are filled from the deputy's employee info
            // plus the signatory, the receiver names and the link.
            FinancialPaymentRequestFields financialPaymentRequestFields = new FinancialPaymentRequestFields
            {

                EmployeeName = employeeInfo.English_Name,
                EmployeeNameAr = employeeInfo.Arabic_Name,
                DepartmentName = employeeInfo.DepartmentName,
                DepartmentNameAr = employeeInfo.DepartmentNameAr,
                SectionName = employeeInfo.SectionName,
                SectionNameAr = employeeInfo.SectionNameAr,
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameAr = ReceiverUserNameAr,
                ReceiverUserNameEn = ReceiverUserNameEn,
                SignatureLink = signatureLink
            };



            // The body and the optional message template are rendered with the same fields object,
            // and the message template is then passed through HTMLStripper.
            returnDto.Body = returnDto.Body.RazorParse(financialPaymentRequestFields);

            if (!string.IsNullOrEmpty(returnDto.MessageTemplate))
            {
                returnDto.MessageTemplate = returnDto.MessageTemplate.RazorParse(financialPaymentRequestFields);
                returnDto.MessageTemplate = returnDto.MessageTemplate.HTMLStripper();
            }

            // The subject suffix uses the deputy's Arabic or English name, depending on the
            // template's SubjectAppendCode.
            if (returnDto.SubjectAppendCode.HasValue)
            {
                //subject msg
                string subjectAppend = string.Empty;
                var res = (SubjectAppendItems)returnDto.SubjectAppendCode.Value;
                switch (res)
                {
                    case SubjectAppendItems.EmployeeArabic:
                        subjectAppend = employeeInfo.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeEnglish:
                        subjectAppend = employeeInfo.English_Name;
                        break;
                    default:
                        break;
                }
                returnDto.Subject = returnDto.Subject + " " + subjectAppend;
            }

            return returnDto;

        }

        /// <summary>
        /// Builds the pending HR financial-payment email, reloading the request from
        /// FinancialPaymentHrRequestRepo. It adds a hierarchy name chosen by a configuration
        /// parameter. Unlike the other methods, its fields object gets no employee, department or
        /// section names; employeeInfo, which belongs to the deputy, only sets the template level
        /// and the subject suffix.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForFinancialPaymentHrRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null)
        {
            //get data for the request
            //if all fine ,then call GetEmailTemplate()
            masterRequest = _mapper.Map<WfMasterRequest, WfMasterRequestDto>(_unitOfWork.FinancialPaymentHrRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));
            // For a record with MainType above zero, the HR financial payment details are taken
            // from the parent record and the parent link is then cleared.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.FinancialPaymentHrRequestNavigations = masterRequest.ParentRequestNavigation.FinancialPaymentHrRequestNavigations;
                masterRequest.ParentRequestNavigation = null;
            }
            var type = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)PreDefinedRole.ManagerialDeputy, masterRequest.CreatedBy, string.Empty, string.Empty);
            var ManagerialDeputy = GetEmployeeByUserType(type, (int)PreDefinedRole.ManagerialDeputy, masterRequest.CreatedBy);

            if (signatoryEmployee == null)
            {
                signatoryEmployee = new EmployeeDto();
                signatoryEmployee = ManagerialDeputy;
            }

            // Reading ManagerialDeputy.EmployeeCode without a null check means this line needs the
            // deputy lookup to have returned an employee.
            EmployeeInfo employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(ManagerialDeputy.EmployeeCode, AppConfiguration.CurrentLanguage, 0);

            // Template selection follows the same emptype pattern, using the FinancialPaymentHr
            // family of codes.
            EmailTemplateCodes emailTemplateCode = EmailTemplateCodes.FinancialPaymentHrMasterPending;
            if (emptype == (byte)EmployeeType.SeniorFormEmployee)
            {
                emailTemplateCode = EmailTemplateCodes.FinancialPaymentHrSeniorPending;
            }
            if (emptype == (byte)EmployeeType.RequestedEmployee)
            {
                emailTemplateCode = EmailTemplateCodes.FinancialPaymentHrRequestedPending;
            }
            if (emptype == (byte)EmployeeType.Employee)
            {
                emailTemplateCode = EmailTemplateCodes.FinancialPaymentHrSignatoryPending;
            }


            EmailTemplate emailTemplate = null;
            // An after-track code overrides the emptype choice. Otherwise the lookup uses the
            // deputy's level, with null sent as 0.
            if (afterTrackEmailTemplateCode != null)
            {
                emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplateByCode(afterTrackEmailTemplateCode.GetValueOrDefault());
            }
            else
            {
                emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, employeeInfo.LevelCode.GetValueOrDefault(), null, 0, 0);
            }

            //Mail Hirarchy
            string flag = Convert.ToString("WFHirarchyTypeRealated");
            // The configured value decides which kind of hierarchy unit is named in the mail.
            // Convert.ToInt32 turns a null value into 0 and throws on text that is not a number.
            object configParameterValue = _unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(flag);
            int HirarchyTypeRealated = Convert.ToInt32(configParameterValue);

            // The template is mapped to a DTO before any fields are applied, as in the other
            // methods.
            var returnDto = _mapper.Map<EmailTemplateDto>(emailTemplate);

            GetReceiverUser(lstMailAddresses, out string ReceiverUserNameAr, out string ReceiverUserNameEn);

            string signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault(), 0);

            // The fields object starts empty and is filled step by step, because the hierarchy
            // names depend on the configuration value read above.
            FinancialPaymentHrRequestFields financialPaymentRequestFields = new FinancialPaymentHrRequestFields();

            // The three checks compare the one configured value, so at most one lookup runs. A
            // value matching none of Management, Section or Department leaves HirarchyName and
            // HirarchyNameAr null.
            if (HirarchyTypeRealated == (int)HirarchyType.Management)
            {
                // The navigations are cast to FinancialPaymentHrRequestOutPutDto to reach
                // HirarchyCode, and the cast throws if they hold another type. The
                // null-conditional reads leave both names null when GetDivision finds nothing.
                var divisonDepartemntSection = _unitOfWork.WfCommenRepo.GetDivision(((FinancialPaymentHrRequestOutPutDto)masterRequest.FinancialPaymentHrRequestNavigations).HirarchyCode);
                financialPaymentRequestFields.HirarchyName = divisonDepartemntSection?.Name;
                financialPaymentRequestFields.HirarchyNameAr = divisonDepartemntSection?.ArabicName;
            }
            if (HirarchyTypeRealated == (int)HirarchyType.Section)
            {
                // In section mode the same HirarchyCode is resolved through GetSectionByCode, and
                // a missing section again leaves the names null.
                var divisonDepartemntSection = _unitOfWork.WfCommenRepo.GetSectionByCode(((FinancialPaymentHrRequestOutPutDto)masterRequest.FinancialPaymentHrRequestNavigations).HirarchyCode);

                financialPaymentRequestFields.HirarchyName = divisonDepartemntSection?.Name;
                financialPaymentRequestFields.HirarchyNameAr = divisonDepartemntSection?.ArabicName;
            }
            if (HirarchyTypeRealated == (int)HirarchyType.Department)
            {
                // In department mode HirarchyCode is resolved through GetDepartmentByCode, with
                // the same null handling.
                var divisonDepartemntSection = _unitOfWork.WfCommenRepo.GetDepartmentByCode(((FinancialPaymentHrRequestOutPutDto)masterRequest.FinancialPaymentHrRequestNavigations).HirarchyCode);
                financialPaymentRequestFields.HirarchyName = divisonDepartemntSection?.Name;
                financialPaymentRequestFields.HirarchyNameAr = divisonDepartemntSection?.ArabicName;
            }
            // The signatory, receiver and link fields are set after the hierarchy names, so every
            // value is in place before the body is rendered.
            financialPaymentRequestFields.SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name;
            financialPaymentRequestFields.SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name;
            financialPaymentRequestFields.ReceiverUserNameAr = ReceiverUserNameAr;
            financialPaymentRequestFields.ReceiverUserNameEn = ReceiverUserNameEn;
            financialPaymentRequestFields.SignatureLink = signatureLink;


            // Rendering uses the HR fields object, so the template can refer only to hierarchy,
            // signatory, receiver and link values.
            returnDto.Body = returnDto.Body.RazorParse(financialPaymentRequestFields);

            if (!string.IsNullOrEmpty(returnDto.MessageTemplate))
            {
                returnDto.MessageTemplate = returnDto.MessageTemplate.RazorParse(financialPaymentRequestFields);
                returnDto.MessageTemplate = returnDto.MessageTemplate.HTMLStripper();
            }

            // The subject suffix uses the deputy's name from employeeInfo, because this method has
            // no per-request employee lookup.
            if (returnDto.SubjectAppendCode.HasValue)
            {
                //subject msg
                string subjectAppend = string.Empty;
                var res = (SubjectAppendItems)returnDto.SubjectAppendCode.Value;
                switch (res)
                {
                    case SubjectAppendItems.EmployeeArabic:
                        subjectAppend = employeeInfo.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeEnglish:
                        subjectAppend = employeeInfo.English_Name;
                        break;
                    default:
                        break;
                }
                returnDto.Subject = returnDto.Subject + " " + subjectAppend;
            }

            return returnDto;

        }

        /// <summary>
        /// Builds the pending back-to-work email, reloading the request from BackToWorkRequestRepo.
        /// The request carries a single BackToWorkRequest rather than a collection. Its fields add
        /// the position name and the request date in two formats. As in the payment methods,
        /// employeeInfo here describes the managerial deputy.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForBackToWorkRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null)
        {
            //get data for the request
            //if all fine ,then call GetEmailTemplate()
            masterRequest = _mapper.Map<WfMasterRequest, WfMasterRequestDto>(_unitOfWork.BackToWorkRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));
            // For a record with MainType above zero, the single back-to-work detail is taken from
            // the parent record and the parent link is then cleared.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.BackToWorkRequest = masterRequest.ParentRequestNavigation.BackToWorkRequest;
                masterRequest.ParentRequestNavigation = null;
            }
            var type = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)PreDefinedRole.ManagerialDeputy, masterRequest.CreatedBy, string.Empty, string.Empty);
            var ManagerialDeputy = GetEmployeeByUserType(type, (int)PreDefinedRole.ManagerialDeputy, masterRequest.CreatedBy);

            if (signatoryEmployee == null)
            {
                signatoryEmployee = new EmployeeDto();
                signatoryEmployee = ManagerialDeputy;
            }

            // This lookup dereferences ManagerialDeputy directly, so a null deputy fails here
            // before any template work is done.
            EmployeeInfo employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(ManagerialDeputy.EmployeeCode, AppConfiguration.CurrentLanguage, 0);

            // The template code starts from BackToWorkMasterPending and is replaced when emptype
            // matches one of the three checks below.
            EmailTemplateCodes emailTemplateCode = EmailTemplateCodes.BackToWorkMasterPending;
            if (emptype == (byte)EmployeeType.SeniorFormEmployee)
            {
                emailTemplateCode = EmailTemplateCodes.BackToWorkSeniorPending;
            }
            if (emptype == (byte)EmployeeType.RequestedEmployee)
            {
                emailTemplateCode = EmailTemplateCodes.BackToWorkRequestedPending;
            }
            if (emptype == (byte)EmployeeType.Employee)
            {
                emailTemplateCode = EmailTemplateCodes.FinancialPaymentHrSignatoryPending;
            }


            EmailTemplate emailTemplate = null;
            // A given after-track code is used as is. Otherwise the code is combined with the
            // deputy's level, with null sent as 0.
            if (afterTrackEmailTemplateCode != null)
            {
                emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplateByCode(afterTrackEmailTemplateCode.GetValueOrDefault());
            }
            else
            {
                emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, employeeInfo.LevelCode.GetValueOrDefault(), null, 0, 0);
            }


            var returnDto = _mapper.Map<EmailTemplateDto>(emailTemplate);

            GetReceiverUser(lstMailAddresses, out string ReceiverUserNameAr, out string ReceiverUserNameEn);

            string signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault(), 0);

            // RequestDate uses yyyy-MM-dd and RequestDateEn uses dd-MM-yyyy, so a template can
            // show either order. Both come from the same RequestDate, and a null date becomes the
            // default DateTime.
            BackToWorkRequestFields backToWorkRequestFields = new BackToWorkRequestFields
            {

                EmployeeName = employeeInfo.English_Name,
                EmployeeNameAr = employeeInfo.Arabic_Name,
                DepartmentName = employeeInfo.DepartmentName,
                DepartmentNameAr = employeeInfo.DepartmentNameAr,
                SectionName = employeeInfo.SectionName,
                SectionNameAr = employeeInfo.SectionNameAr,

                RequestDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDateEn = masterRequest.RequestDate.GetValueOrDefault().ToString("dd-MM-yyyy"),

                PositionName = employeeInfo.PositionName,
                PositionNameAr = employeeInfo.PositionNameAr,
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameAr = ReceiverUserNameAr,
                ReceiverUserNameEn = ReceiverUserNameEn,
                SignatureLink = signatureLink
            };



            // The body and the optional message template are rendered from the back-to-work fields
            // object.
            returnDto.Body = returnDto.Body.RazorParse(backToWorkRequestFields);

            if (!string.IsNullOrEmpty(returnDto.MessageTemplate))
            {
                returnDto.MessageTemplate = returnDto.MessageTemplate.RazorParse(backToWorkRequestFields);
                returnDto.MessageTemplate = returnDto.MessageTemplate.HTMLStripper();
            }

            // The subject suffix follows the same rule as the other methods and uses the deputy's
            // Arabic or English name.
            if (returnDto.SubjectAppendCode.HasValue)
            {
                //subject msg
                string subjectAppend = string.Empty;
                var res = (SubjectAppendItems)returnDto.SubjectAppendCode.Value;
                switch (res)
                {
                    case SubjectAppendItems.EmployeeArabic:
                        subjectAppend = employeeInfo.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeEnglish:
                        subjectAppend = employeeInfo.English_Name;
                        break;
                    default:
                        break;
                }
                returnDto.Subject = returnDto.Subject + " " + subjectAppend;
            }

            return returnDto;

        }

        /// <summary>
        /// Builds the pending new-job email, reloading the request from NewJobRequestRepo. Its
        /// fields hold only the two date formats, the signatory, the receiver names and the link.
        /// employeeInfo, which belongs to the deputy, is used only for the template level and the
        /// subject suffix.
        /// </summary>
        private EmailTemplateDto GetEmailTemplateForNewJobRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee, List<EmployeeDto> lstMailAddresses, int? afterTrackEmailTemplateCode = null)
        {
            //get data for the request
            //if all fine ,then call GetEmailTemplate()
            masterRequest = _mapper.Map<WfMasterRequest, WfMasterRequestDto>(_unitOfWork.NewJobRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));
            // For a record with MainType above zero, the new-job details are taken from the parent
            // record and the parent link is then cleared.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.NewJobRequestNavigations = masterRequest.ParentRequestNavigation.NewJobRequestNavigations;
                masterRequest.ParentRequestNavigation = null;
            }

            var type = _unitOfWork.EmployeeRepo.GetEmployeeType(0, (int)PreDefinedRole.ManagerialDeputy, masterRequest.CreatedBy, string.Empty, string.Empty);
            var ManagerialDeputy = GetEmployeeByUserType(type, (int)PreDefinedRole.ManagerialDeputy, masterRequest.CreatedBy);

            if (signatoryEmployee == null)
            {
                signatoryEmployee = new EmployeeDto();
                signatoryEmployee = ManagerialDeputy;
            }

            // ManagerialDeputy is dereferenced here, so a null deputy throws before the template
            // lookup.
            EmployeeInfo employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(ManagerialDeputy.EmployeeCode, AppConfiguration.CurrentLanguage, 0);

            // NewJobMasterPending is used unless emptype matches one of the three checks below.
            EmailTemplateCodes emailTemplateCode = EmailTemplateCodes.NewJobMasterPending;

            if (emptype == (byte)EmployeeType.SeniorFormEmployee)
            {
                emailTemplateCode = EmailTemplateCodes.NewJobSeniorPending;
            }
            if (emptype == (byte)EmployeeType.RequestedEmployee)
            {
                emailTemplateCode = EmailTemplateCodes.NewJobRequestedPending;
            }
            if (emptype == (byte)EmployeeType.Employee)
            {
                emailTemplateCode = EmailTemplateCodes.NewJobSignatoryPending;
            }




            EmailTemplate emailTemplate = null;
            // An after-track code overrides the emptype choice. Otherwise the lookup uses the
            // deputy's level, with null sent as 0.
            if (afterTrackEmailTemplateCode != null)
            {
                emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplateByCode(afterTrackEmailTemplateCode.GetValueOrDefault());
            }
            else
            {
                emailTemplate = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, employeeInfo.LevelCode.GetValueOrDefault(), null, 0, 0);
            }


            var returnDto = _mapper.Map<EmailTemplateDto>(emailTemplate);

            GetReceiverUser(lstMailAddresses, out string ReceiverUserNameAr, out string ReceiverUserNameEn);

            string signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault(), 0);

            // No employee or department names are set, so a new-job template can only use the
            // dates, the signatory, the receiver names and the signature link.
            NewJobRequestFields newJobRequestFields = new NewJobRequestFields
            {

                RequestDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDateEn = masterRequest.RequestDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                SignatoryName = signatoryEmployee == null ? string.Empty : signatoryEmployee.English_Name,
                SignatoryNameAr = signatoryEmployee == null ? string.Empty : signatoryEmployee.Arabic_Name,
                ReceiverUserNameAr = ReceiverUserNameAr,
                ReceiverUserNameEn = ReceiverUserNameEn,
                SignatureLink = signatureLink
            };



            // The body and the optional message template are rendered with the new-job fields, and
            // the message template is then passed through HTMLStripper.
            returnDto.Body = returnDto.Body.RazorParse(newJobRequestFields);

            if (!string.IsNullOrEmpty(returnDto.MessageTemplate))
            {
                returnDto.MessageTemplate = returnDto.MessageTemplate.RazorParse(newJobRequestFields);
                returnDto.MessageTemplate = returnDto.MessageTemplate.HTMLStripper();
            }

            // The subject suffix again uses the deputy's name, and the separating space is added
            // even when the code matches neither case.
            if (returnDto.SubjectAppendCode.HasValue)
            {
                //subject msg
                string subjectAppend = string.Empty;
                var res = (SubjectAppendItems)returnDto.SubjectAppendCode.Value;
                switch (res)
                {
                    case SubjectAppendItems.EmployeeArabic:
                        subjectAppend = employeeInfo.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeEnglish:
                        subjectAppend = employeeInfo.English_Name;
                        break;
                    default:
                        break;
                }
                returnDto.Subject = returnDto.Subject + " " + subjectAppend;
            }

            return returnDto;

        }
    }
}
