/*
 * Registered with AutoMapper, these maps turn search and paging input into the data layer's types.
 * Saves run in two steps: the residence or health-certificate save DTO becomes a
 * WfMasterRequestDto, and that DTO becomes the WfMasterRequest entity, so the entity rules live in
 * one map. The request-specific rows, files and signatures are mapped on their own, and the read
 * maps turn stored entities, signatures and lookups back into output DTOs.
 */
using AutoMapper;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.BasicData.Dto;

namespace BLL.Workflow.Mapping
{
    /// <summary>
    /// The maps of the administrative requests kept as master requests (residence, health
    /// certificate, employee delegation): their search, saves, reads and lookups.
    /// </summary>
    public class AdministrativeMasterRequestsProfile : Profile
    {
        public AdministrativeMasterRequestsProfile()
        {
            // SortBy feeds SortColumn, and the sort direction crosses by its integer value, so
            // both SortDirection enums must keep the same numbers for each direction; other
            // members match by name.
            CreateMap<SST.ExtensionMethods.Paging.PagingRequest, DALTATO.ExtensionMethods.Paging.PagingRequest>()
                .ForMember(d => d.SortColumn, o => o.MapFrom(s => s.SortBy))
                .ForMember(d => d.SortDirection, o => o.MapFrom(s => (DALTATO.ExtensionMethods.Paging.SortDirection)(int)s.SortDirection));
            CreateMap<RequestSearchDto, RequestSearchModel>();
            // Both save DTOs land on the same master DTO, so only their members whose names match
            // WfMasterRequestDto carry over.
            CreateMap<WfResidenceRequestSaveDto, WfMasterRequestDto>();
            CreateMap<WfHealthCertificateRequestSaveDto, WfMasterRequestDto>();
            // The navigations are ignored so that mapping sets only the key columns and does not
            // create or attach related rows. Null values fall back: a null MasterRequestCode or
            // MainType becomes 0, and a null RequestDate becomes DateTime's default.
            // DepartmentApproval is cast to byte for its column.
            CreateMap<WfMasterRequestDto, WfMasterRequest>()
                .ForMember(d => d.ParentRequestNavigation, o => o.Ignore())
                .ForMember(d => d.RequestTypeCodeNavigation, o => o.Ignore())
                .ForMember(d => d.EmployeeCodeNavigation, o => o.Ignore())
                .ForMember(d => d.CreatedByNavigation, o => o.Ignore())
                .ForMember(d => d.WfRequestStatus, o => o.Ignore())
                .ForMember(d => d.TrackCodeNavigation, o => o.Ignore())
                .ForMember(d => d.WfMasterRequestsSignatures, o => o.Ignore())
                .ForMember(d => d.MasterRequestCode, o => o.MapFrom(s => s.MasterRequestCode ?? 0))
                .ForMember(d => d.MainType, o => o.MapFrom(s => s.MainType ?? 0))
                .ForMember(d => d.DepartmentApproval, o => o.MapFrom(s => (byte)s.DepartmentApproval))
                .ForMember(d => d.RequestDate, o => o.MapFrom(s => s.RequestDate ?? default));
            CreateMap<WfMasterRequestsFileDto, WfMasterRequestsFile>();
            // The residence type navigation is ignored, so only its code is written.
            CreateMap<ResidenceRequestDto, ResidenceRequest>()
                .ForMember(d => d.ResidenceTypeCodeNavigation, o => o.Ignore());
            // The certificate type navigation is ignored, so only its code is written.
            CreateMap<HealthCertificateRequestDto, HealthCertificateRequest>()
                .ForMember(d => d.HealthCertificateTypeCodeNavigation, o => o.Ignore());
            CreateMap<EmployeeDelegationRequestDto, EmployeeDelegationRequest>().ReverseMap();
            // IncludeBase reuses the member settings of the WfMasterRequest-to-WfMasterRequestDto
            // map for this output DTO, adding only what the output DTO itself declares.
            CreateMap<WfMasterRequest, WfResidenceRequestOutPutDto>().IncludeBase<WfMasterRequest, WfMasterRequestDto>();
            CreateMap<ResidenceRequest, ResidenceRequestDto>();
            CreateMap<ResidenceType, ResidenceTypeDto>();
            CreateMap<WfMasterRequestsSignature, WfMasterRequestsSignatureDto>();
            CreateMap<MasterRequestsSignatureFile, WfMasterRequestsSignatureFilesDto>();
            CreateMap<SecurityUser, SecurityUserDto>();
            // Name and ArabicName differ from the DTO's English_Name and Arabic_Name, so they are
            // mapped by hand. AttendanceRequestsProfile declares the same map with the same rules,
            // so the two must be changed together.
            CreateMap<Employee, EmployeeDto>()
                .ForMember(d => d.English_Name, o => o.MapFrom(s => s.Name))
                .ForMember(d => d.Arabic_Name, o => o.MapFrom(s => s.ArabicName));
            CreateMap<WfRequestStatus, WfRequestStatusDto>();
            CreateMap<Nationality, NationalityDto>();
            CreateMap<Establishment, EstablishmentDto>();
            // Only the Arabic name needs a rule; the other members match by name.
            CreateMap<Position, PositionDto>()
                .ForMember(d => d.Arabic_Name, o => o.MapFrom(s => s.ArabicName));
            CreateMap<HealthCard, HealthCardDto>();
        }
    }
}
