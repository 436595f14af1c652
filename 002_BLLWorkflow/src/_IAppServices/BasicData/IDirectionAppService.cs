/*
 * Contract for directions: read by id, list, search, remove, and a save that takes
 * DirectionOutPutDto rather than DirectionDto.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IDirectionAppService : ILogData
    {
        DirectionDto GetById(int id);

        IList<DirectionDto> GetAll();

        List<DirectionDto> GetAllSearch(QuickSearchDto search);

        int Save(DirectionOutPutDto model, int id = 0);

        int Remove(int id);
    }
}
