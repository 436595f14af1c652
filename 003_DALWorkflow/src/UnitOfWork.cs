using DAL.Workflow.ApplicationContext;

namespace DAL.Workflow
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly WorkflowContext _context;

        public UnitOfWork(WorkflowContext context)
        {
            _context = context;
        }

        public int Commit()
        {
            return _context.SaveChanges();
        }
    }
}
