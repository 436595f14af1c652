using DAL.Workflow.Entities.AttendanceRequests;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IPermissionRequestRepo
    {
        PermissionRequest GetById(long id);
    }
}
