using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories
{
    public interface ITrackRepo
    {
        WfTrack GetById(int? id);
    }
}
