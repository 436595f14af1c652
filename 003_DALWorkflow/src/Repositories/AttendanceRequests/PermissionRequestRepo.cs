using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    /// <summary>
    /// Permission requests (WF_PermissionRequest).
    /// </summary>
    public class PermissionRequestRepo : IPermissionRequestRepo
    {
        private readonly WorkflowContext _context;

        public PermissionRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        public PermissionRequest GetById(long id)
        {
            return _context.PermissionRequests.AsNoTracking().FirstOrDefault(p => p.PermissionRequestId == id);
        }
    }
}
