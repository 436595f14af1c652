/*
 * Contract for overtime event types: read by id, list, search, save, remove, and a separate
 * GetOvertimeEventTypes list with the same DTO.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IOverTimeEventTypeAppService : ILogData
    {
        OverTimeEventTypeDto GetById(int id);

        IList<OverTimeEventTypeDto> GetAll();

        List<OverTimeEventTypeDto> GetAllSearch(QuickSearchDto search);

        int Save(OverTimeEventTypeDto model, int id = 0);

        int Remove(int id);

        List<OverTimeEventTypeDto> GetOvertimeEventTypes();
    }
}
