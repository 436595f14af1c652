/*
 * Contract for mission places: the usual read, list, search, save and remove, plus lists and level
 * details resolved for a given employee code and a combined lookup model.
 */
using SharedKernel.Global.Dto;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    public interface IMissionPlaceAppService : ILogData
    {
        MissionPlaceDto GetById(int id);

        IList<MissionPlaceDto> GetAll();

        List<MissionPlaceDto> GetAllSearch(QuickSearchDto search);

        int Save(MissionPlaceDto model, int id = 0);

        List<MissionPlaceDto> GetMissionPlaceByLevel(int employeecode);

        MissionPlaceLevelDto GetMissionPlaceLevelByLevel(int missionPlaceCode ,int employeecode);

        int Remove(int id);

        MissionPlaceLookUpDto GetMissionPlaceLookUp();

        List<MissionPlaceDto> GetMissionPlaceRequestType(int employeecode);
    }
}
