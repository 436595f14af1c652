/*
 * Contract for mission requests: a paged grid listing and one request fetched by its id together
 * with a request type id.
 */
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;
using Models.Workflow.BasicData.Dto;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface IMissionRequestAppService : ILogData, ISendMailData
    {
        PagingResult<MissionRequestGridDto> GetAll(RequestSearchDto search);

        MissionRequestOutPutDto GetMissionRequest(long missionRequestId, int requestTypeId);

    }
}
