/*
 * AutoMapper maps permissions, combined vacation requests with their details, their files and the
 * lookups those services read. Some maps run both ways through ReverseMap, and two map a DTO onto
 * its own type.
 */
using AutoMapper;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using Models.Workflow.AttendanceSheet.Dto;
using Models.Workflow.BasicData.Dto;

namespace BLL.Workflow.Mapping
{
    /// <summary>
    /// Maps of the permission and combined vacation request services.
    /// </summary>
    public class AttendanceRequestsProfile : Profile
    {
        public AttendanceRequestsProfile()
        {
            // AdministrativeMasterRequestsProfile also maps this type pair, but with SortBy and
            // direction rules. Here only members with matching names are copied.
            CreateMap<SST.ExtensionMethods.Paging.PagingRequest, DALTATO.ExtensionMethods.Paging.PagingRequest>();
            CreateMap<PermissionRequest, PermissionRequestDto>().ReverseMap();
            CreateMap<TimePermissionsType, TimePermissionsTypeDto>();
            CreateMap<Employee, EmployeeDto>()
                .ForMember(d => d.English_Name, o => o.MapFrom(s => s.Name))
                .ForMember(d => d.Arabic_Name, o => o.MapFrom(s => s.ArabicName));
            CreateMap<EmailTemplate, EmailTemplateDto>();
            CreateMap<TimeAttendance, TimeAttendanceDto>();
            CreateMap<VacationRequest, CombinedVacationRequestDto>().ReverseMap();
            // Mapping a DTO to its own type lets Map copy one instance into a new object or onto
            // an existing one, member by member.
            CreateMap<CombinedVacationRequestDto, CombinedVacationRequestDto>();
            CreateMap<CombinedVacationsRequestDetailDto, CombinedVacationsRequestDetailDto>();
            CreateMap<RequestsFile, RequestsFileDto>().ReverseMap();
        }
    }
}
