/*
 * Builds the text of a mobile push notification for five request kinds: business card printing,
 * general secretariat, introduction letter, employee data change and bonus. Each private method
 * reloads the request by its code from a repository for that kind, takes the detail record from
 * the parent request when MainType is above zero, and loads the requesting employee's info. It
 * then maps the workflow state to a template code and fetches that template for the request type.
 * Finally it fills a fields model and renders both bodies with RazorParse. All five share
 * _unitOfWork, _mapper, GetReceiverUser and GetSignatureLink.
 */
using AutoMapper;
using BLL.Workflow.Helper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Managers;
using BLL.Workflow.UserResolverService;
using DAL.Workflow;
using DAL.Workflow.AppResources;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.BasicData;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.FinancialRequests.Dto;
using Newtonsoft.Json;
using SST.Exceptions;
using SST.ExtensionMethods;
using SST.Firebase;
using SST.Tafqit.Managers;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http.Headers;
using System.Net.Http;
using SST.Encryption;
using SST.ResourcesManager;

namespace BLL.Workflow.AppServices
{
    public partial class MasterRequestsAppService : WFCommonRequestFunctions, IMasterRequestsAppService, ILogData
    {
        /// <summary>
        /// جلب بيانات  الإخطار عدلت على طلب بطاقة شخصية
        /// </summary>
        private MobileNotificationTemplateDto GetMobileNotificationForPrintBusinessCardRequest( WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            // Only MasterRequestCode is read from the incoming DTO; the parameter is then replaced
            // by a fresh copy loaded through the business card repository and mapped with
            // AutoMapper, so every later field comes from stored data. A null code becomes 0
            // through GetValueOrDefault.
            masterRequest = _mapper.Map<WfMasterRequest, WfMasterRequestDto>(_unitOfWork.PrintBusinessCardRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));
            // A MainType above zero marks a request whose business card detail sits on its parent
            // request; the null test keeps a missing reload from reaching the parent navigation
            // here.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                // The detail is copied up from the parent and the parent navigation is then
                // cleared, so later steps read the detail only from masterRequest itself.
                masterRequest.PrintBusinessCardRequest = masterRequest.ParentRequestNavigation.PrintBusinessCardRequest;
                masterRequest.ParentRequestNavigation = null;
            }
      
            var userType = _unitOfWork.EmployeeRepo.GetEmployeeType(0, 15, masterRequest.CreatedBy);
                    var tes = GetEmployeeByUserType(userType, 15, masterRequest.CreatedBy);
            // Employee info is loaded for the request's EmployeeCode in the current application
            // language; it supplies the employee name, department, section and position fields in
            // both languages. A null EmployeeCode is passed as 0.
            var employeeSignature = _unitOfWork.EmployeeRepo.GetEmployeeInfo(masterRequest.EmployeeCode.GetValueOrDefault(), ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            NotificationTemplateCodes TemplateCode;
            // Five workflow states each pick a dedicated template. Any other state goes to the
            // default branch, which picks the New template. For example, Rejected selects
            // MobileNotificationForPrintBusinessCardRequestReject, and a state not listed selects
            // ...RequestNew.
            switch (firebaseNotificationCommenDto.TemplateStatus)
            {
                case RequestStates.Transferred:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForPrintBusinessCardRequestAccept;
                    break;
                case RequestStates.Rejected:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForPrintBusinessCardRequestReject;
                    break;
                case RequestStates.ReturnedForCompletion:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForPrintBusinessCardRequestReturnForComplete;
                    break;
                case RequestStates.Dispatched:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForPrintBusinessCardRequestDispatched;
                    break;
                case RequestStates.SendChangesRequested:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForPrintBusinessCardRequestResubmitRequest;
                    break;
                default:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForPrintBusinessCardRequestNew;
                    break;
            }
            // The mailing list is handed to GetReceiverUser, which fills the two receiver-name
            // locals through out parameters. These become ReceiverUserNameEn and
            // ReceiverUserNameAr below.
            GetReceiverUser(firebaseNotificationCommenDto.MailingList, out string receiverUserNameAr, out string reccieverUserNameEn);
            // The card language is found in the static card-language lookup by matching LookupCode
            // to the request's CardLanguageCode. FirstOrDefault takes the first match, whose
            // Arabic and English names fill CardLanguageAr and CardLanguageEn.
            var language = LookupResources.GetCardLanguage().FirstOrDefault(x => x.LookupCode == masterRequest.PrintBusinessCardRequest.CardLanguageCode);
            // The template is looked up by the numeric value of the chosen template code together
            // with the request's RequestTypeCode. So the same state can carry different text for
            // different request types.
            var template = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest((int)TemplateCode, masterRequest.RequestTypeCode, 0);
            // AutoMapper turns the stored template into the DTO that is returned. Its Body and
            // Arabic_Body still hold unrendered template text at this point.
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(template);
            // The signature link is built from the request type navigation and the request code;
            // it is placed into the model as SignatureLink.
            var signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault());
            // The model holds every value the template may reference. Quantity and EmployeeCode
            // are turned into strings. The request date is written twice, year-month-day for
            // RequestDate and day-month-year for RequestDateEn; a null date becomes
            // DateTime.MinValue before formatting. Both signatory names fall back to empty strings
            // when CurrentEmployeeDto is null.
            PrintBusinessCardRequestFields printBusinessCardRequestFields = new PrintBusinessCardRequestFields
            {
                Quantity = masterRequest.PrintBusinessCardRequest.Quantity.ToString(),
                DesiredEnglishName = masterRequest.PrintBusinessCardRequest.DesiredEnglishName,
                DesiredArabicName = masterRequest.PrintBusinessCardRequest.DesiredArabicName,
                CardLanguageAr = language.LookupNameAr,
                CardLanguageEn = language.LookupName,
                RequestDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDateEn = masterRequest.RequestDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                RequestContent = masterRequest.Notes,
                EmployeeName = employeeSignature.English_Name,
                EmployeeNameAr = employeeSignature.Arabic_Name,
                DepartmentName = employeeSignature.DepartmentName,
                DepartmentNameAr = employeeSignature.DepartmentNameAr,
                SectionName = employeeSignature.SectionName,
                SectionNameAr = employeeSignature.SectionNameAr,
                PositionName = employeeSignature.PositionName,
                PositionNameAr = employeeSignature.PositionNameAr,
                EmployeeCode = employeeSignature.EmployeeCode.ToString(),
                SignatoryName = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.English_Name,
                SignatoryNameAr = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.Arabic_Name,
                ReceiverUserNameEn = reccieverUserNameEn,
                ReceiverUserNameAr = receiverUserNameAr,
                SignatureLink = signatureLink
            };
            // RazorParse renders the English body against the fields model, so placeholders in the
            // stored template are replaced by the values above.
            mobileNotificationTemplateDto.Body = mobileNotificationTemplateDto.Body.RazorParse(printBusinessCardRequestFields);
            // The Arabic body is rendered against the same model, so both languages carry the same
            // data. No other member of the DTO is rendered here.
            mobileNotificationTemplateDto.Arabic_Body = mobileNotificationTemplateDto.Arabic_Body.RazorParse(printBusinessCardRequestFields);

            // The returned DTO holds the mapped template with both bodies already rendered.
            return mobileNotificationTemplateDto;
        }

        /// <summary>
        /// جلب بيانات  الإخطار عدلت على طلب سكرتاريا عامة
        /// </summary>
        private MobileNotificationTemplateDto GetMobileNotificationForGeneralRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            // Only MasterRequestCode is taken from the argument. The request is reloaded through
            // the general request repository and mapped again, replacing the incoming DTO.
            masterRequest = _mapper.Map<WfMasterRequest, WfMasterRequestDto>(_unitOfWork.GeneralRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));
            // When MainType is above zero, the general request detail is read from the parent
            // request. The parent link is then cleared, as in the business card method.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.GeneralsRequestNavigations = masterRequest.ParentRequestNavigation.GeneralsRequestNavigations;
                masterRequest.ParentRequestNavigation = null;
            }

            // Employee info in the current language supplies the employee, department, section and
            // position names for the model. A null EmployeeCode becomes 0.
            var employeeSignature = _unitOfWork.EmployeeRepo.GetEmployeeInfo(masterRequest.EmployeeCode.GetValueOrDefault(), ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            NotificationTemplateCodes TemplateCode;
            // The mapping follows the same pattern as the other methods but uses the general
            // request template codes. Transferred selects ...Accept, and any state not listed
            // falls back to ...New.
            switch (firebaseNotificationCommenDto.TemplateStatus)
            {
                case RequestStates.Transferred:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForGeneralRequestAccept;
                    break;
                case RequestStates.Rejected:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForGeneralRequestReject;
                    break;
                case RequestStates.ReturnedForCompletion:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForGeneralRequestReturnForComplete;
                    break;
                case RequestStates.Dispatched:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForGeneralRequestDispatched;
                    break;
                case RequestStates.SendChangesRequested:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForGeneralRequestResubmitRequest;
                    break;
                default:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForGeneralRequestNew;
                    break;
            }
            // Receiver names come from the mailing list through GetReceiverUser's out parameters.
            GetReceiverUser(firebaseNotificationCommenDto.MailingList, out string receiverUserNameAr, out string reccieverUserNameEn);
            // The template is chosen by template code and RequestTypeCode. The mapped DTO keeps
            // the template text until the two RazorParse calls below.
            var template = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest((int)TemplateCode, masterRequest.RequestTypeCode, 0);
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(template);

            var signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault());
            // This model carries the general request type name in both languages, read through
            // GeneralsRequestNavigations and its type navigation. It has no request date or
            // request content fields. The signatory names are empty when CurrentEmployeeDto is
            // null.
            GeneralRequestFields generalRequestFields = new GeneralRequestFields
            {
                GeneralRequestTypeName = masterRequest.GeneralsRequestNavigations.GeneralRequestTypeCodeNavigation.Name,
                GeneralRequestTypeNameAr = masterRequest.GeneralsRequestNavigations.GeneralRequestTypeCodeNavigation.Arabic_Name,
                EmployeeName = employeeSignature.English_Name,
                EmployeeNameAr = employeeSignature.Arabic_Name,
                DepartmentName = employeeSignature.DepartmentName,
                DepartmentNameAr = employeeSignature.DepartmentNameAr,
                SectionName = employeeSignature.SectionName,
                SectionNameAr = employeeSignature.SectionNameAr,
                PositionName = employeeSignature.PositionName,
                PositionNameAr = employeeSignature.PositionNameAr,
                EmployeeCode = employeeSignature.EmployeeCode.ToString(),
                SignatoryName = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.English_Name,
                SignatoryNameAr = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.Arabic_Name,
                ReceiverUserNameEn = reccieverUserNameEn,
                ReceiverUserNameAr = receiverUserNameAr,
                SignatureLink = signatureLink
            };
            // Both bodies are rendered against the same model. Placeholders the template uses must
            // exist on GeneralRequestFields for RazorParse to fill them.
            mobileNotificationTemplateDto.Body = mobileNotificationTemplateDto.Body.RazorParse(generalRequestFields);
            mobileNotificationTemplateDto.Arabic_Body = mobileNotificationTemplateDto.Arabic_Body.RazorParse(generalRequestFields);

            return mobileNotificationTemplateDto;

        }

        /// <summary>
        /// جلب بيانات  الإخطار عدلت على طلب خطاب تعريف
        /// </summary>
        private MobileNotificationTemplateDto GetMobileNotificationForIntroductionletterRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotifDto)
        {
            // The DTO is reloaded through the introduction letter repository using only the
            // incoming MasterRequestCode. The rest of the method works on this reloaded copy.
            masterRequest = _mapper.Map<WfMasterRequest, WfMasterRequestDto>(_unitOfWork.IntroductionletterRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));
            // With MainType above zero, the introduction letter detail is taken from the parent
            // request. The parent navigation is then set to null.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.IntroductionletterRequest = masterRequest.ParentRequestNavigation.IntroductionletterRequest;
                masterRequest.ParentRequestNavigation = null;
            }

            // Employee info in the current language fills the employee, department, section and
            // position fields in both languages.
            var employeeSignature = _unitOfWork.EmployeeRepo.GetEmployeeInfo(masterRequest.EmployeeCode.GetValueOrDefault(), ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            NotificationTemplateCodes TemplateCode;
            // States map to the introduction letter template codes. The default branch, used for
            // any state not listed, selects ...IntroductionletterRequestNew.
            switch (firebaseNotifDto.TemplateStatus)
            {
                case RequestStates.Transferred:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForIntroductionletterRequestAccept;
                    break;
                case RequestStates.Rejected:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForIntroductionletterRequestReject;
                    break;
                case RequestStates.ReturnedForCompletion:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForIntroductionletterRequestReturnForComplete;
                    break;
                case RequestStates.Dispatched:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForIntroductionletterRequestDispatched;
                    break;
                case RequestStates.SendChangesRequested:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForIntroductionletterRequestResubmitRequest;
                    break;
                default:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForIntroductionletterRequestNew;
                    break;
            }
            // GetReceiverUser fills the two receiver-name locals from the mailing list; the model
            // uses them as ReceiverUserNameEn and ReceiverUserNameAr.
            GetReceiverUser(firebaseNotifDto.MailingList, out string reccieverUserNameEn, out string receiverUserNameAr);
            // The template is looked up by template code and request type, then mapped to the DTO
            // whose bodies are rendered below.
            var template = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest((int)TemplateCode, masterRequest.RequestTypeCode, 0);
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(template);
            var signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault());
            // The letter type and the addressed authority are read through their navigations on
            // the introduction letter detail, each in English and Arabic. The dates use the same
            // two formats as the business card method, and RequestContent comes from the request
            // Notes. This model has no EmployeeCode.
            IntroductionLetterRequestFields introductionLetterRequestFields = new IntroductionLetterRequestFields
            {
                LetterTypeName = masterRequest.IntroductionletterRequest.letterTypeCodeNavigation.Name,
                LetterTypeNameAr = masterRequest.IntroductionletterRequest.letterTypeCodeNavigation.Arabic_Name,
                LetterAuthorityName = masterRequest.IntroductionletterRequest.AuthorityCodeNavigation.Name,
                LetterAuthorityNameAr = masterRequest.IntroductionletterRequest.AuthorityCodeNavigation.Arabic_Name,
                RequestDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDateEn = masterRequest.RequestDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                RequestContent = masterRequest.Notes,
                EmployeeName = employeeSignature.English_Name,
                EmployeeNameAr = employeeSignature.Arabic_Name,
                DepartmentName = employeeSignature.DepartmentName,
                DepartmentNameAr = employeeSignature.DepartmentNameAr,
                SectionName = employeeSignature.SectionName,
                SectionNameAr = employeeSignature.SectionNameAr,
                PositionName = employeeSignature.PositionName,
                PositionNameAr = employeeSignature.PositionNameAr,
                SignatoryName = firebaseNotifDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotifDto.CurrentEmployeeDto.English_Name,
                SignatoryNameAr = firebaseNotifDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotifDto.CurrentEmployeeDto.Arabic_Name,
                ReceiverUserNameEn = reccieverUserNameEn,
                ReceiverUserNameAr = receiverUserNameAr,
                SignatureLink = signatureLink
            };
            // Each body is rendered with RazorParse against the introduction letter model. The
            // English and Arabic texts therefore carry identical data.
            mobileNotificationTemplateDto.Body = mobileNotificationTemplateDto.Body.RazorParse(introductionLetterRequestFields);
            mobileNotificationTemplateDto.Arabic_Body = mobileNotificationTemplateDto.Arabic_Body.RazorParse(introductionLetterRequestFields);

            return mobileNotificationTemplateDto;

        }

        /// <summary>
        /// جلب بيانات  الإخطار عدلت على طلب تغيير بيانات الموظف
        /// </summary>
        private MobileNotificationTemplateDto GetMobileNotificationForChangeEmployeeDataRequest(WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            // Only MasterRequestCode is read from the argument. The request is reloaded through
            // the employee data change repository and remapped.
            masterRequest = _mapper.Map<WfMasterRequest, WfMasterRequestDto>(_unitOfWork.ChangeEmployeeDataRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));
            // For MainType above zero, the employee data change detail is copied from the parent
            // request and the parent navigation is cleared.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.ChangeEmployeeDataRequest = masterRequest.ParentRequestNavigation.ChangeEmployeeDataRequest;
                masterRequest.ParentRequestNavigation = null;
            }

            // Employee info in the current application language supplies the employee, department,
            // section and position names.
            var employeeSignature = _unitOfWork.EmployeeRepo.GetEmployeeInfo(masterRequest.EmployeeCode.GetValueOrDefault(), ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            NotificationTemplateCodes TemplateCode;
            // Each listed state picks an employee data change template code. Any other state gets
            // the New template.
            switch (firebaseNotificationCommenDto.TemplateStatus)
            {
                case RequestStates.Transferred:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForChangeEmployeeDataRequestAccept;
                    break;
                case RequestStates.Rejected:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForChangeEmployeeDataRequestReject;
                    break;
                case RequestStates.ReturnedForCompletion:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForChangeEmployeeDataRequestReturnForComplete;
                    break;
                case RequestStates.Dispatched:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForChangeEmployeeDataRequestDispatched;
                    break;
                case RequestStates.SendChangesRequested:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForChangeEmployeeDataRequestResubmitRequest;
                    break;
                default:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForChangeEmployeeDataRequestNew;
                    break;
            }
            // Receiver names come from the mailing list through GetReceiverUser's out parameters.
            GetReceiverUser(firebaseNotificationCommenDto.MailingList, out string reccieverUserNameEn, out string receiverUserNameAr);
            // The template is chosen by template code and RequestTypeCode, and AutoMapper copies
            // it into the returned DTO.
            var template = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest((int)TemplateCode, masterRequest.RequestTypeCode, 0);
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(template);
            var signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault());
            // This model holds no detail-specific values: only the request Notes, the two
            // formatted request dates, employee data, signatory names, receiver names and the
            // signature link. It has no EmployeeCode.
            ChangeEmployeeDataRequestFields changeEmployeeDataRequestFields = new ChangeEmployeeDataRequestFields
            {
                RequestContent = masterRequest.Notes
                 ,
                RequestDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                RequestDateEn = masterRequest.RequestDate.GetValueOrDefault().ToString("dd-MM-yyyy"),
                EmployeeName = employeeSignature.English_Name,
                EmployeeNameAr = employeeSignature.Arabic_Name,
                DepartmentName = employeeSignature.DepartmentName,
                DepartmentNameAr = employeeSignature.DepartmentNameAr,
                SectionName = employeeSignature.SectionName,
                SectionNameAr = employeeSignature.SectionNameAr,
                PositionName = employeeSignature.PositionName,
                PositionNameAr = employeeSignature.PositionNameAr,
                SignatoryName = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.English_Name,
                SignatoryNameAr = firebaseNotificationCommenDto.CurrentEmployeeDto == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.Arabic_Name,
                ReceiverUserNameEn = reccieverUserNameEn,
                ReceiverUserNameAr = receiverUserNameAr,
                SignatureLink = signatureLink
            };
            // Both language bodies are rendered with the same model before the DTO is returned.
            mobileNotificationTemplateDto.Body = mobileNotificationTemplateDto.Body.RazorParse(changeEmployeeDataRequestFields);
            mobileNotificationTemplateDto.Arabic_Body = mobileNotificationTemplateDto.Arabic_Body.RazorParse(changeEmployeeDataRequestFields);

            return mobileNotificationTemplateDto;

        }


        /// <summary>
        /// جلب بيانات  الإخطار عدلت على طلب مكافأة
        /// </summary>
        private  MobileNotificationTemplateDto GetMobileNotificationForBonusRequest( WfMasterRequestDto masterRequest, FirebaseNotificationCommenDto firebaseNotificationCommenDto)
        {
            // The request is reloaded through the bonuses repository using only the incoming
            // MasterRequestCode; a null code is passed as 0.
            masterRequest = _mapper.Map<WfMasterRequest, WfMasterRequestDto>(_unitOfWork.BonusesRequestRepo.GetById(masterRequest.MasterRequestCode.GetValueOrDefault()));
            // When MainType is above zero, the bonus detail is taken from the parent request's
            // BonusesRequestNavigations, and the parent link is then removed.
            if (masterRequest != null && masterRequest.MainType > 0)
            {
                masterRequest.BonusesRequestNavigations = masterRequest.ParentRequestNavigation.BonusesRequestNavigations;
                masterRequest.ParentRequestNavigation = null;
            }

            // Employee info in the current language fills EmployeeCode and the bilingual employee,
            // department, section and position names.
            var employeeSignature = _unitOfWork.EmployeeRepo.GetEmployeeInfo(masterRequest.EmployeeCode.GetValueOrDefault(), ApplicationContext.AppConfiguration.CurrentLanguage, 0);
            NotificationTemplateCodes TemplateCode;
            // States map to the bonus template codes. The default branch, used for any state not
            // listed, selects MobileNotificationForBonusRequestNew.
            switch (firebaseNotificationCommenDto.TemplateStatus)
            {
                case RequestStates.Transferred:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForBonusRequestAccept;
                    break;
                case RequestStates.Rejected:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForBonusRequestReject;
                    break;
                case RequestStates.ReturnedForCompletion:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForBonusRequestReturnForComplete;
                    break;
                case RequestStates.Dispatched:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForBonusRequestDispatched;
                    break;
                case RequestStates.SendChangesRequested:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForBonusRequestResubmitRequest;
                    break;
                default:
                    TemplateCode = NotificationTemplateCodes.MobileNotificationForBonusRequestNew;
                    break;
            }
            // The mailing list is passed to GetReceiverUser, which fills the receiver names used
            // below.
            GetReceiverUser(firebaseNotificationCommenDto.MailingList, out string receiverUserNameAr, out string reccieverUserNameEn);
            // The template is fetched for the bonus template code and the request type, then
            // mapped into the DTO that is returned.
            var template = _unitOfWork.WfCommenRepo.GetTemplateByNotificationTypeForRequest((int)TemplateCode, masterRequest.RequestTypeCode, 0);
            var mobileNotificationTemplateDto = _mapper.Map<MobileNotificationTemplateDto>(template);
            var signatureLink = GetSignatureLink(masterRequest.RequestTypeCodeNavigation, masterRequest.MasterRequestCode.GetValueOrDefault());

            // BonusDate is the request date in year-month-day form only, and amount, year and
            // month are copied unchanged from the bonus detail. The signatory names are empty when
            // the notification DTO or its CurrentUserCode is null; otherwise they are read from
            // CurrentEmployeeDto.
            BonusRequestFields bonusRequestFields = new BonusRequestFields
            {
                BonusDate = masterRequest.RequestDate.GetValueOrDefault().ToString("yyyy-MM-dd"),
                BonusAmount = masterRequest.BonusesRequestNavigations.BonusAmount,
                BonusYear = masterRequest.BonusesRequestNavigations.BonusYear,
                BonusMonth = masterRequest.BonusesRequestNavigations.BonusMonth,
                EmployeeCode = employeeSignature.EmployeeCode.ToString(),
                EmployeeName = employeeSignature.English_Name,
                EmployeeNameAr = employeeSignature.Arabic_Name,
                DepartmentName = employeeSignature.DepartmentName,
                DepartmentNameAr = employeeSignature.DepartmentNameAr,
                SectionName = employeeSignature.SectionName,
                SectionNameAr = employeeSignature.SectionNameAr,
                PositionName = employeeSignature.PositionName,
                PositionNameAr = employeeSignature.PositionNameAr,
                SignatureLink = signatureLink,
                SignatoryName = firebaseNotificationCommenDto == null || firebaseNotificationCommenDto.CurrentUserCode == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.English_Name,
                SignatoryNameAr = firebaseNotificationCommenDto == null || firebaseNotificationCommenDto.CurrentUserCode == null ? string.Empty : firebaseNotificationCommenDto.CurrentEmployeeDto.Arabic_Name,
                ReceiverUserNameEn = reccieverUserNameEn,
                ReceiverUserNameAr = receiverUserNameAr
            };
            // Both bodies are rendered against the bonus model, so bonus placeholders in either
            // language resolve to the same values.
            mobileNotificationTemplateDto.Body = mobileNotificationTemplateDto.Body.RazorParse(bonusRequestFields);
            mobileNotificationTemplateDto.Arabic_Body = mobileNotificationTemplateDto.Arabic_Body.RazorParse(bonusRequestFields);

            return mobileNotificationTemplateDto;
        }
    }
}
