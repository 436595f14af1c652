using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    /// <summary>
    /// The signatures of permission requests.
    /// </summary>
    public class PermissionRequestSignatureRepo : IPermissionRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public PermissionRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>The signature whose turn it is first (the lowest step), that a new request's notification opens; 0 when none.</summary>
        public long GetSignatureIdForNotificationFirstSign(long permissionRequestId)
        {
            return _context.PermissionRequestSignatures.Where(p => p.PermissionRequestId == permissionRequestId)
                .OrderBy(p => p.StepNumber).Select(p => p.PermissionRequestSignatureId).FirstOrDefault();
        }
    }
}
