using AutoMapper;
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using Models.Workflow;
using Models.Workflow.Helpdesk;

namespace BLL.Workflow.Mapping
{
    /// <summary>
    /// The help-desk requests' maps, and those of a master request as its services read and save it:
    /// the request's state, creator and signers shown by name; a saved DTO back to the request with
    /// its detail and files (what is only shown stays behind); the search of requests.
    /// </summary>
    public class HelpdeskProfile : Profile
    {
        public HelpdeskProfile()
        {
            CreateMap<SecurityUser, LookupNamesDto>();
            CreateMap<Employee, LookupNamesDto>().ForMember(d => d.Arabic_Name, o => o.MapFrom(s => s.ArabicName));
            CreateMap<WfMasterRequestDto, WfMasterRequest>()
                .ForMember(d => d.MasterRequestCode, o => o.MapFrom(s => s.MasterRequestCode ?? 0))
                .ForMember(d => d.WfMasterRequestsSignatures, o => o.Ignore())
                .ForMember(d => d.ParentRequestNavigation, o => o.Ignore())
                .ForMember(d => d.RequestTypeCodeNavigation, o => o.Ignore())
                .ForMember(d => d.WfRequestStatus, o => o.Ignore())
                .ForMember(d => d.CreatedByNavigation, o => o.Ignore())
                .ForMember(d => d.TrackCodeNavigation, o => o.Ignore());
            CreateMap<HelpdeskRequestDto, HelpdeskRequest>().ForMember(d => d.MasterRequestCode, o => o.MapFrom(s => s.MasterRequestCode ?? 0));
        }
    }
}
