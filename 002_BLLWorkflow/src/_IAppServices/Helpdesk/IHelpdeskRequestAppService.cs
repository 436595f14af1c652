/*
 * Declares the help-desk requests, read as master request DTOs, listed in SST pages, added, edited
 * and removed. It also inherits IMasterRequestsAppService's signature, attachment, mail and
 * work-item members.
 */
using Models.Workflow;
using Models.Workflow.Helpdesk;
using SST.ExtensionMethods.Paging;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.Helpdesk
{
    public interface IHelpdeskRequestAppService : IMasterRequestsAppService
    {
        PagingResult<HelpdeskRequestGridDto> GetAll(RequestSearchDto search);
        Task<WfMasterRequestDto> GetDetails(int id);
        Task<WfMasterRequestDto> GetById(int id);
        WfMasterRequestDto GetWithOutSigById(int id);
        Task<int> Add(WfMasterRequestDto model);
        Task<int> Edit(WfMasterRequestDto model);
        Task<int> Remove(int id, int actionBy);
    }
}
