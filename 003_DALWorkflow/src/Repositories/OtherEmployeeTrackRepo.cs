using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The tracks set for an employee by the subtype of a request (a permission type, a residence
    /// type, a vacation type).
    /// </summary>
    public class OtherEmployeeTrackRepo : IOtherEmployeeTrackRepo
    {
        private readonly WorkflowContext _context;

        public OtherEmployeeTrackRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>The employee's track for the request type and subtype; null when none is set.</summary>
        public int? GetOtherEmployeeTrack(int employeeCode, int requestTypeId, int typeCode)
        {
            return _context.WfOtherEmployeeTracks.Where(p => p.EmployeeCode == employeeCode && p.RequestTypeId == requestTypeId && p.TypeCode == typeCode)
                .Select(p => (int?)p.TrackId).FirstOrDefault();
        }
    }
}
