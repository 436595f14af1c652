/*
 * Registers a two-way map between position tasks and their DTOs, matched by member name.
 */
using AutoMapper;
using DAL.Workflow.Entities.AttendanceRequests;
using Models.Workflow.AttendanceRequests.Dto;

namespace BLL.Workflow.Mapping
{
    public class PositionTasksProfile : Profile
    {
        public PositionTasksProfile()
        {
            CreateMap<PositionTasks, PositionTasksDto>().ReverseMap();
        }
    }
}
