using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;

namespace BLL.Workflow.AppServices
{
    // The piece of MasterRequestsAppService that its other pieces call but the first commit lacks.
    public partial class MasterRequestsAppService
    {
        public MasterRequestsAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }
    }
}
