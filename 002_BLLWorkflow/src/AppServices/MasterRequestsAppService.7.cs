/*
 * Builds the email template for a transfer request as part of the partial
 * MasterRequestsAppService. It reloads the request for the given branch, resolves the creator as
 * an employee, and uses that employee as the signatory when none is passed. It then picks a
 * template by employee type or by an explicit after-track code, and renders the body, message and
 * subject with the employee's and receiver's details.
 */
using System.Collections.Generic;
using AutoMapper;
using DAL.Workflow.IRepositories;
using Models.Workflow;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities;
using Models.Workflow.RecruitRequests.Dto;
using Models.Workflow.Helpdesk;
using EASendMail;
using System.Data.SqlClient;
using Dapper;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.RecruitRequests.Employee.ExDto;
using DAL.Workflow.Models;
using SST.Firebase;
using static SST.Firebase.FirebaseConfiguration;
using SharedKernel.Global.Helpers.FirebaseHelpers;
using SharedKernel.Global.Configurations;
using BLL.Workflow.Helper;
using RestSharp;
using DAL.Workflow.Entities.AdministrativeRequests;
using SST.People.Shared;
using SharedKernel.Global;

namespace BLL.Workflow.AppServices
{
    public partial class MasterRequestsAppService : WFCommonRequestFunctions, IMasterRequestsAppService, ILogData
    {
        private EmailTemplateDto GetEmailTemplateForTransferRequest(WfMasterRequestDto masterRequest, byte emptype, EmployeeDto signatoryEmployee,
                                                                    List<EmployeeDto> lstMailAddresses, int branchId, int? afterTrackEmailTemplateCode = null)
        {

            // The branch-specific connection string is used for the employee type and employee
            // lookups below.
            var connectionString = ApplicationContext.ConnectionManager.GetConnectionStringByBranch(branchId);

            // The passed request is used only for its code, with 0 when the code is null. Every
            // field read after this comes from the freshly loaded request with its business data.
            masterRequest = _mapper.Map<WfMasterRequestDto>(_unitOfWork.BranchMasterRequestRepo.GetRequestWithBusiness(masterRequest.MasterRequestCode ?? 0, branchId));

            // For a request with MainType above zero, the transfer details hang on the parent
            // request. They are lifted onto this request and the parent link is dropped.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.TransferRequestNavigations = masterRequest.ParentRequestNavigation.TransferRequestNavigations;
                masterRequest.ParentRequestNavigation = null;
            }

            // get employee by creator userId
            var employeeType = _unitOfWork.EmployeeRepo.GetEmployeeTypeForClient(0, (byte)RequestIssuerType.Admin, masterRequest.CreatedBy, connectionString);

            // The creator's user id is resolved to an employee through the type looked up just
            // above. That employee supplies the name and department fields and the level code used
            // for template selection.
            var employee = GetEmployeeByUserType(employeeType, (byte)RequestIssuerType.Admin, masterRequest.CreatedBy, connectionString);


            // When no signatory is supplied, the request creator signs.
            if (signatoryEmployee == null)
            {
                signatoryEmployee = new EmployeeDto();

                signatoryEmployee = employee;
            }

            // get employee info
            var employeeInfo = _unitOfWork.EmployeeRepo.GetEmployeeInfo(employee.EmployeeCode, ApplicationContext.AppConfiguration.CurrentLanguage, branchId);

            // define email template code
            EmailTemplateCodes emailTemplateCode;
            // Values 2, 3 and 4 choose their own citizen-initiated templates. Any other value, 0
            // and 1 included, falls back to the citizen-to-citizen template.
            switch (emptype)
            {
                case 2:
                    emailTemplateCode = EmailTemplateCodes.TransferRequestAppliedByCitizenToEmployee;
                    break;
                case 3:
                    emailTemplateCode = EmailTemplateCodes.TransferRequestAppliedByCitizenToFamilyMember;
                    break;
                case 4:
                    emailTemplateCode = EmailTemplateCodes.TransferRequestAppliedByCitizenToFamilyMemberAccepted;
                    break;
                default:
                    emailTemplateCode = EmailTemplateCodes.TransferRequestAppliedByCitizenToCitizen;
                    break;
            }

            EmailTemplate emailTemplateEntity = null;
            // An after-track code takes precedence and is looked up directly by code. Otherwise
            // the template is chosen by type code and the employee's level code, with 0 when the
            // level is null.
            if (afterTrackEmailTemplateCode.HasValue)
            {
                emailTemplateEntity = _unitOfWork.WfCommenRepo.GetEmailTemplateByCode(afterTrackEmailTemplateCode.Value, branchId);
            }
            else
            {
                emailTemplateEntity = _unitOfWork.WfCommenRepo.GetEmailTemplate((int)emailTemplateCode, employeeInfo.LevelCode ?? 0, null, branchId, 0);
            }

            var emailTemplate = _mapper.Map<EmailTemplateDto>(emailTemplateEntity);

            GetReceiverUser(lstMailAddresses, out string receiverUserNameAr, out string receiverUserNameEn);

            string _signatureLink = "";
            // A signature link is built only when there is at least one mail address, and only for
            // the first entry's user. Otherwise the field stays an empty string.
            if (lstMailAddresses != null && lstMailAddresses.Count > 0)
            {
                _signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode ?? 0, lstMailAddresses[0].UserId);
            }

            var transferRequestFields = new TransferRequestFields()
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
                ReceiverUserNameAr = receiverUserNameAr,
                ReceiverUserNameEn = receiverUserNameEn,
                SignatureLink = _signatureLink
            };

            // Razor placeholders in the body are replaced from transferRequestFields.
            emailTemplate.Body = emailTemplate.Body.RazorParse(transferRequestFields);

            // The message template is optional. When present, it is rendered with the same fields
            // and then has its HTML stripped to leave plain text.
            if (!string.IsNullOrEmpty(emailTemplate.MessageTemplate))
            {
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.RazorParse(transferRequestFields);
                emailTemplate.MessageTemplate = emailTemplate.MessageTemplate.HTMLStripper();
            }

            // When a subject-append code is set, a space and a name are added to the subject. A
            // code not matched by the switch leaves appendSubject empty, so the subject only gains
            // a trailing space.
            if (emailTemplate.SubjectAppendCode.HasValue)
            {
                var appendSubject = string.Empty;
                switch ((SubjectAppendItems)emailTemplate.SubjectAppendCode.Value)
                {
                    case SubjectAppendItems.EmployeeNumber:
                        appendSubject = employeeInfo.Arabic_Name;
                        break;
                    case SubjectAppendItems.EmployeeName:
                        appendSubject = employeeInfo.English_Name;
                        break;
                }

                emailTemplate.Subject = emailTemplate.Subject + " " + appendSubject;
            }

            return emailTemplate;
        }
    }
}
