using AutoMapper;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;

namespace BLL.Workflow.Mapping
{
    /// <summary>
    /// The maps of the resignation request: the request with the names it shows, its signatures,
    /// its replacements in the organization and its signers' files. A request saved from its DTO
    /// takes none of the related rows along.
    /// </summary>
    public class ResignationRequestProfile : Profile
    {
        public ResignationRequestProfile()
        {
            CreateMap<ResignationRequest, ResignationRequestDto>()
                .ForMember(d => d.ReplacementOrganizationStructures, o => o.Ignore())
                .ForMember(d => d.DisclaimerRequestSignatureFils, o => o.Ignore());
            CreateMap<ResignationRequestDto, ResignationRequest>()
                .ForMember(d => d.ResignationRequestCode, o => o.MapFrom(s => s.ResignationRequestCode ?? 0))
                .ForMember(d => d.EmployeesCodeNavigation, o => o.Ignore())
                .ForMember(d => d.CreatorUserNavigation, o => o.Ignore())
                .ForMember(d => d.ResignationReasonCodeNavigation, o => o.Ignore())
                .ForMember(d => d.DepartmentApprovalStatusNavigation, o => o.Ignore())
                .ForMember(d => d.HRApprovalStatusNavigation, o => o.Ignore())
                .ForMember(d => d.DisclaimerDepartmentApprovalNavigation, o => o.Ignore())
                .ForMember(d => d.ResignationRequestSignatures, o => o.Ignore());
            CreateMap<ResignationReason, LookupNamesDto>();
            CreateMap<ResignationRequestSignature, ResignationRequestSignatureDto>();
            CreateMap<ReplacementOrganizationStructureDto, ReplacementOrganizationStructure>()
                .ForMember(d => d.ReplacementOrganizationStructureCode, o => o.Ignore());
            CreateMap<RequestSignaturesFile, RequestSignaturesFileDto>();
        }
    }
}
