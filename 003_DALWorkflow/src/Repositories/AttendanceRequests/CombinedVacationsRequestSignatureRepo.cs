using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    /// <summary>
    /// The signatures of vacation requests.
    /// </summary>
    public class CombinedVacationsRequestSignatureRepo : ICombinedVacationsRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public CombinedVacationsRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>Whether the user signs the vacation request as its replacement employee.</summary>
        public bool CheckIsReplacementEmployee(int userId, long vacationRequestId)
        {
            return _context.VacationRequestSignatures.Any(p => p.VacationRequestId == vacationRequestId && p.UserId == userId && p.IsReplacementEmployee);
        }

        /// <summary>The signature of the lowest step, that a new request's notification opens; 0 when none.</summary>
        public long GetSignatureIdForNotificationFirstSign(long vacationRequestId)
        {
            return _context.VacationRequestSignatures.Where(p => p.VacationRequestId == vacationRequestId)
                .OrderBy(p => p.StepNumber).Select(p => p.VacationRequestSignatureId).FirstOrDefault();
        }
    }
}
