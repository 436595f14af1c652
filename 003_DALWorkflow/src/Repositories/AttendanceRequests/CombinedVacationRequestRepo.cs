using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.IRepositories.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    /// <summary>
    /// Vacation requests (WF_VacationRequest), as other requests check them.
    /// </summary>
    public class CombinedVacationRequestRepo : ICombinedVacationRequestRepo
    {
        private readonly WorkflowContext _context;

        public CombinedVacationRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The employee's vacation by time (one with a time range) that is not refused and covers
        /// the days from fromDate to toDate (to fromDate alone when toDate is before it); null when
        /// there is none.
        /// </summary>
        public VacationRequest CheckIfEmpHaveVacationByTime(int employeeId, DateTime fromDate, DateTime toDate)
        {
            var lastDate = toDate.Date < fromDate.Date ? fromDate.Date : toDate.Date;
            return _context.VacationRequests.AsNoTracking()
                .Where(p => p.EmployeeId == employeeId && p.TimeFrom != null && p.TimeTo != null && p.DepartmentApproval != (byte)2)
                .FirstOrDefault(p => p.FromDate.Date <= fromDate.Date && p.ToDate.Date >= lastDate);
        }

        /// <summary>
        /// Whether the employee has a vacation request, not refused, on any day from fromDate to
        /// toDate.
        /// </summary>
        public bool CheckEmpHaveVacationRequestInDate(DateTime fromDate, DateTime toDate, int employeeCode)
        {
            return _context.VacationRequests.AsNoTracking()
                .Any(p => p.EmployeeId == employeeCode && p.DepartmentApproval != (byte)2 && p.FromDate.Date <= toDate.Date && p.ToDate.Date >= fromDate.Date);
        }
    }
}
