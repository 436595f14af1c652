/*
 * Declares one lookup of a mission place by its int code.
 */
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IMissionPlaceRepo
    {
        MissionPlace GetById(int missionPlaceCode);
    }
}
