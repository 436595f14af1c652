/*
 * Builds a request service that passes its unit of work and mapper to the shared workflow base
 * class and also keeps the same two instances in its own private fields.
 */
using AutoMapper;
using DAL.Workflow;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.AdministrativeRequests;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    public partial class OverTimeRequestAppService : WFCommonRequestFunctions, IOverTimeRequestAppService, ILogData, ISendMailData
    {        
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;

        public OverTimeRequestAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {         
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }
    }
}
