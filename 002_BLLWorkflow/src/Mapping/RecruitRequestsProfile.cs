using AutoMapper;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.RecruitRequests;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using System.Linq;

namespace BLL.Workflow.Mapping
{
    /// <summary>
    /// The new job requests' maps: a request as it is read back (the new job with its section, level,
    /// grade and general type by name, and its conditions), and as it is saved (only the chosen
    /// conditions).
    /// </summary>
    public class RecruitRequestsProfile : Profile
    {
        public RecruitRequestsProfile()
        {
            CreateMap<WfMasterRequest, WfNewJobRequestOutPutDto>();
            CreateMap<Section, LookupNamesDto>().ForMember(d => d.Arabic_Name, o => o.MapFrom(s => s.ArabicName));
            CreateMap<Levels, LookupNamesDto>();
            CreateMap<EmployeeGrades, LookupNamesDto>();
            CreateMap<GeneralTypes, LookupNamesDto>();
            CreateMap<WF_NewJobRequestCondition, NewJobRequestConditionDto>().ForMember(d => d.IsSelected, o => o.MapFrom(s => true));
            CreateMap<WfNewJobRequestSaveDto, WfMasterRequestDto>();
            CreateMap<NewJobRequestDto, WF_NewJobRequest>()
                .ForMember(d => d.SectionCodeNavigation, o => o.Ignore())
                .ForMember(d => d.LevelCodeNavigation, o => o.Ignore())
                .ForMember(d => d.EmployeeGradeCodeNavigation, o => o.Ignore())
                .ForMember(d => d.GeneralTypeCodeNavigation, o => o.Ignore())
                .ForMember(d => d.NewJobRequestConditionNavigations, o => o.MapFrom(s => s.NewJobRequestConditionNavigations.Where(c => c.IsSelected)));
            CreateMap<NewJobRequestConditionDto, WF_NewJobRequestCondition>();
        }
    }
}
