using DAL.Workflow.IRepositories;
using DAL.Workflow.IRepositories.Academic;
using DAL.Workflow.IRepositories.AttendanceRrequests;

namespace DAL.Workflow
{
    /// <summary>
    /// The repositories of one request scope over one WorkflowContext; Commit saves what they staged.
    /// </summary>
    public interface IUnitOfWork
    {
        int Commit();
        IAcademicActivityTypeRepo AcademicActivityTypeRepo { get; }
        IAcademicAgencyNatureRepo AcademicAgencyNatureRepo { get; }
        IAcademicAgencyTypeRepo AcademicAgencyTypeRepo { get; }
        IAcademicAuthorOrderRepo AcademicAuthorOrderRepo { get; }
        IPositionTasksRepo PositionTasksRepo { get; }
        IWfCommenRepo WfCommenRepo { get; }
        ISyncWithPayRollRepo SyncWithPayRollRepo { get; }
    }
}
