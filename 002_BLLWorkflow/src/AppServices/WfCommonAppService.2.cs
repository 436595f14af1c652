using AutoMapper;
using DAL.Workflow;

namespace BLL.Workflow.AppServices
{
    // The piece of WfCommonAppService that the first commit lacks: its constructor.
    public partial class WfCommonAppService
    {
        public WfCommonAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
