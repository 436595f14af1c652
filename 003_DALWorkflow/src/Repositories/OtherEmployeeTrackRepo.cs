using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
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

        /// <summary>
        /// The employee's track row for the request type and subtype; unless onlyTypeTrack, the
        /// employee's row for the request type's subtype 0 stands in. Null when there is none.
        /// </summary>
        public WfOtherEmployeeTrack GetTrack(int employeeCode, byte requestTypeId, byte typeCode, bool onlyTypeTrack)
        {
            return _context.WfOtherEmployeeTracks.AsNoTracking().Where(p => p.EmployeeCode == employeeCode && p.RequestTypeId == requestTypeId && (p.TypeCode == typeCode || (!onlyTypeTrack && p.TypeCode == 0)))
                .OrderByDescending(p => p.TypeCode).FirstOrDefault();
        }

        /// <summary>The employee's track for the vacation type; 0 when none is set.</summary>
        public int GetVacationEmployeeTrackCode(int employeeCode, byte requestTypeId, byte vacationTypeId)
        {
            return GetOtherEmployeeTrack(employeeCode, requestTypeId, vacationTypeId).GetValueOrDefault();
        }
    }
}
