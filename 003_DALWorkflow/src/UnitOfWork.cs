using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Repositories;

namespace DAL.Workflow
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly WorkflowContext _context;
        private ISyncWithPayRollRepo _syncWithPayRollRepo;

        public UnitOfWork(WorkflowContext context)
        {
            _context = context;
        }

        public int Commit()
        {
            return _context.SaveChanges();
        }

        public ISyncWithPayRollRepo SyncWithPayRollRepo => _syncWithPayRollRepo ??= new SyncWithPayRollRepo(_context);
    }
}
