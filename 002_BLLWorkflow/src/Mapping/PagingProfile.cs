using AutoMapper;
using SST.ExtensionMethods.Paging;

namespace BLL.Workflow.Mapping
{
    /// <summary>
    /// A page of entities maps to a page of DTOs through the map of its items.
    /// </summary>
    public class PagingProfile : Profile
    {
        public PagingProfile()
        {
            CreateMap(typeof(PagingResult<>), typeof(PagingResult<>));
        }
    }
}
