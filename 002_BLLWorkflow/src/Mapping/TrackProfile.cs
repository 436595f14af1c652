/*
 * Maps employee tracks to and from their DTOs, and security groups one way to DTOs.
 */
using AutoMapper;
using DAL.Workflow.Entities;
using Models.Workflow;

namespace BLL.Workflow.Mapping
{
    public class TrackProfile : Profile
    {
        public TrackProfile()
        {
            CreateMap<WfEmployeeTrack, WfEmployeeTrackDto>().ReverseMap();
            CreateMap<SecurityGroup, SecurityGroupDto>();
        }
    }
}
