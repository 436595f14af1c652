using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Follow requests: the follow-up records (with the salary advance attachment) that other
    /// requests point to.
    /// </summary>
    public class FollowRequestRepo : IFollowRequestRepo
    {
        private readonly WorkflowContext _context;

        public FollowRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public FollowRequest GetById(int id)
        {
            return _context.FollowRequests.FirstOrDefault(p => p.FollowRequestCode == id);
        }
    }
}
