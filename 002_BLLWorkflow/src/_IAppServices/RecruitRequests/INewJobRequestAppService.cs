/*
 * Declares the new job requests: a paged search, reads in three forms, removal, saving from a save
 * DTO, and the conditions of a master request.
 */
using DALTATO.ExtensionMethods.Paging;
using Models.Workflow;
using Models.Workflow.RecruitRequests.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices.RecruitRequests
{
    public interface INewJobRequestAppService : IMasterRequestsAppService
    {
        PagingResult<WfNewJobRequestOutPutGridDto> GetAll(RequestSearchDto search);
        Task<WfNewJobRequestOutPutDto> GetById(int id);
        Task<WfMasterRequestDto> GetDetails(int id);
        Task<WfNewJobRequestOutPutDto> GetDetailsForNewJobFront(int id);
        WfMasterRequestDto GetWithOutSigById(int id);
        Task<int> Remove(int id, int actionBy);
        /// <summary>
        /// The id defaults to 0 and is a long, while the other members here take int ids.
        /// </summary>
        Task SaveNewJobRequest(WfNewJobRequestSaveDto dto, long id = 0);
        List<NewJobRequestConditionDto> GetConditionRead(int? masterRequestCode);
    }
}
