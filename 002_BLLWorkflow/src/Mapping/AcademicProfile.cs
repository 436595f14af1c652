/*
 * AutoMapper maps four academic lookup entities to their DTOs and back through ReverseMap, so one
 * declaration serves both reading the lookups and saving them.
 */
using AutoMapper;
using DAL.Workflow.Entities.Academic;
using Models.Workflow;

namespace BLL.Workflow.Mapping
{
    public class AcademicProfile : Profile
    {
        public AcademicProfile()
        {
            CreateMap<Academic_ActivityType, AcademicActivityTypeDto>().ReverseMap();
            CreateMap<Academic_AgencyNature, AcademicAgencyNatureDto>().ReverseMap();
            CreateMap<Academic_AgencyType, AcademicAgencyTypeDto>().ReverseMap();
            CreateMap<Academic_AuthorOrder, AcademicAuthorOrderDto>().ReverseMap();
        }
    }
}
