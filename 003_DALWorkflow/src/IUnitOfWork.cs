using DAL.Workflow.IRepositories;

namespace DAL.Workflow
{
    /// <summary>
    /// The repositories of one request scope over one WorkflowContext; Commit saves what they staged.
    /// </summary>
    public interface IUnitOfWork
    {
        int Commit();
        ISyncWithPayRollRepo SyncWithPayRollRepo { get; }
    }
}
