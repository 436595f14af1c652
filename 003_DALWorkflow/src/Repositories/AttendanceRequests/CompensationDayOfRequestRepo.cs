using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AttendanceRequests;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    /// <summary>
    /// Compensation requests for a day of rest.
    /// </summary>
    public class CompensationDayOfRequestRepo : ICompensationDayOfRequestRepo
    {
        private readonly WorkflowContext _context;

        public CompensationDayOfRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Whether the employee has a live (not refused, not cancelled) compensation request for the
        /// day, one that a mission permission of that day stands behind.
        /// </summary>
        public bool CheckExistRequestWithMission(int employeeCode, DateTime requestDate)
        {
            return _context.CompensationRequestForADayOfRests.Any(p => p.EmployeeCode == employeeCode && p.RequestDate.Date == requestDate.Date
                                                                    && p.DepartmentApproval != 2 && (p.CancelRequestNumber == null || p.CancelRequestNumber == 0));
        }
    }
}
