/*
 * Registers AutoMapper maps between residency fee types, vacation types and their DTOs. All go
 * both ways except VacationTypeDto, which is only filled from the entity.
 */
using AutoMapper;
using DAL.Workflow.Entities.BasicData;
using Models.Workflow.BasicData.Dto;

namespace BLL.Workflow.Mapping
{
    public class BasicDataProfile : Profile
    {
        public BasicDataProfile()
        {
            CreateMap<TypeResidencyFee, TypeResidencyFeesDto>().ReverseMap();
            // The entity's WfIsMultiSelect and the DTO's WF_IsMultiSelect are spelled differently,
            // so the pairing is named here.
            CreateMap<VacationType, VacationTypeDto>().ForMember(d => d.WF_IsMultiSelect, o => o.MapFrom(s => s.WfIsMultiSelect));
            CreateMap<VacationType, VacationTypeSettingDto>().ForMember(d => d.WF_IsMultiSelect, o => o.MapFrom(s => s.WfIsMultiSelect))
                .ReverseMap().ForMember(d => d.WfIsMultiSelect, o => o.MapFrom(s => s.WF_IsMultiSelect));
        }
    }
}
