/*
 * AutoMapper maps overtime requests and their details between entities and DTOs, both ways. It
 * also maps the overtime type, track, request type, employee info and salary item reads to their
 * DTOs.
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
    /// The maps of the administrative requests (overtime, its final signatures, resignation).
    /// </summary>
    public class AdministrativeRequestsProfile : Profile
    {
        public AdministrativeRequestsProfile()
        {
            // Null TimeFrom and TimeTo values become their type's default. TrackIsOrdered is false
            // whenever the track navigation is not loaded, so a query must include the track for a
            // true value to show.
            CreateMap<OverTimeRequest, OverTimeRequestDto>()
                .ForMember(d => d.TimeFrom, o => o.MapFrom(s => s.TimeFrom ?? default))
                .ForMember(d => d.TimeTo, o => o.MapFrom(s => s.TimeTo ?? default))
                .ForMember(d => d.TrackIsOrdered, o => o.MapFrom(s => s.TrackCodeNavigation != null && s.TrackCodeNavigation.IsOrdered));
            // A null OverTimeRequestId becomes 0. The track and signature navigations are ignored,
            // so saving an overtime request leaves them as they are.
            CreateMap<OverTimeRequestDto, OverTimeRequest>()
                .ForMember(d => d.OverTimeRequestId, o => o.MapFrom(s => s.OverTimeRequestId ?? 0))
                .ForMember(d => d.TrackCodeNavigation, o => o.Ignore())
                .ForMember(d => d.WfOverTimeRequestSignatures, o => o.Ignore());
            CreateMap<OverTimeRequestDetailsDto, OverTimeRequestDetails>().ReverseMap();
            CreateMap<OvertimeType, OverTimeTypeDto>();
            CreateMap<WfTrack, WfTrackDto>();
            CreateMap<WfRequestType, WfRequestTypeDto>();
            CreateMap<EmployeeInfo, EmployeeInfoOutPutDto>();
            CreateMap<EmployeeInfo, EmployeeDto>();
            CreateMap<SalaryItemModel, SalaryItemDto>();
        }
    }
}
