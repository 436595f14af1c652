using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.BasicData
{
    /// <summary>
    /// Contract for the approval tracks that users follow per request type.
    /// </summary>
    public interface IUserRequestTrackAppService : ILogData
    {
        List<WfEmployeeTrackDto> GetAllUserTrack(int? userId);

        CustomUserTrackRequestGetSaveDto GetForSave(int? id, int userId);

        bool Save(WfEmployeeTrackDto userTrack);

        int Remove(int id);

        List<SecurityGroupDto> GetAllSecGroup(int userId);

        WfEmployeeTrackDto GetUserRequestTrackByLocationCode(int userId, byte locationCode, int requestTypeId);
    }
}
