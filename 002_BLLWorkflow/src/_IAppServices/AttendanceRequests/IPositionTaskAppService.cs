/*
 * Contract for position tasks: paged search, full list, reads by id, add, edit by id, bulk save of
 * uploaded rows, lookup by string position code, and removal. Add, Edit and the bulk save report
 * success as bool.
 */
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface IPositionTaskAppService 
    {
        PagingResult<PositionTasksDto> GetAll(PositionTaskSerchDto search);
        List<PositionTasksDto> GetAllList();
        PositionTasksDto GetById(long id);
        PositionTasksDto GetDetails(long id);
        PositionTasksDto GetWithOutSigById(long id);
        bool Edit(PositionTasksDto model,int id);
        bool Add(PositionTasksDto model);
        bool SaveListDataFromUploadFile(List<PositionTasksDto> ListData);
        List<PositionTasksDto> GetAllByPosition(string positionCode);
        int Remove(long id);
    }
}
