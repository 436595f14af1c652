/*
 * Each map here runs one way, from entity to DTO, and pairs members by name. None is reversed.
 * Several lookup entities share the single LookupNamesDto, so their name members are filled the
 * same way for any of them.
 */
using AutoMapper;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Entities.TrainingCoursesRequests;
using Models.Workflow;
using Models.Workflow.FinancialRequests.Dto;
using Models.Workflow.Helpdesk;
using Models.Workflow.RecruitRequests.Dto;

namespace BLL.Workflow.Mapping
{
    /// <summary>
    /// The workflow core's maps: a request with its request type, files and per-type detail (also
    /// on its parent request), the e-mail and notification templates.
    /// </summary>
    public class WorkflowCoreProfile : Profile
    {
        public WorkflowCoreProfile()
        {
            // When a member of the request has a type covered by another map in this profile,
            // AutoMapper fills that member through the matching map.
            CreateMap<WfMasterRequest, WfMasterRequestDto>();
            CreateMap<WfMasterRequestsFile, WfMasterRequestsFileDto>();
            CreateMap<HelpdeskRequest, HelpdeskRequestDto>();
            CreateMap<TrainingCourseRequest, TrainingCourseRequestDto>();
            // Courses, general request types, letter types and letter authorities all collapse
            // into LookupNamesDto, each by name matching.
            CreateMap<Course, LookupNamesDto>();
            CreateMap<HealthCertificateRequest, HealthCertificateRequestDto>();
            CreateMap<HealthCertificateType, HealthCertificateTypeDto>();
            CreateMap<FinancialPaymentHrRequest, FinancialPaymentHrRequestOutPutDto>();
            CreateMap<FinancialPaymentRequest, FinancialPaymentRequestDto>();
            CreateMap<PrintBusinessCardRequest, PrintBusinessCardRequestDto>();
            CreateMap<GeneralsRequest, GeneralsRequestDto>();
            CreateMap<GeneralRequestType, LookupNamesDto>();
            CreateMap<IntroductionletterRequest, IntroductionletterRequestDto>();
            CreateMap<LetterType, LookupNamesDto>();
            CreateMap<LetterAuthority, LookupNamesDto>();
            CreateMap<ChangeEmployeeDataRequest, ChangeEmployeeDataRequestDto>();
            CreateMap<BonusesRequest, BonusesRequestDto>();
            CreateMap<TransferRequest, TransferRequestDto>();
            CreateMap<BackToWorkRequest, BackToWorkRequestDto>();
            CreateMap<WF_NewJobRequest, NewJobRequestDto>();
            // A notification template is read into the mobile template DTO, the type that
            // GetNotificationTemplate returns.
            CreateMap<NotificationTemplate, MobileNotificationTemplateDto>();
        }
    }
}
