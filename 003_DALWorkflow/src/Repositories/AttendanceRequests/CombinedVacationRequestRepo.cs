using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.AttendanceRequests;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AttendanceRequests
{
    /// <summary>
    /// Vacation requests (the parts of combined vacation requests), the leave the payroll recorded
    /// and the employees' vacation balances.
    /// </summary>
    public class CombinedVacationRequestRepo : ICombinedVacationRequestRepo
    {
        private readonly WorkflowContext _context;

        public CombinedVacationRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>Requests that still stand: not refused, not closed and not cancelled.</summary>
        private IQueryable<VacationRequest> LiveRequests(int employeeId)
        {
            return _context.VacationRequests.AsNoTracking().Where(p => p.EmployeeId == employeeId && p.DepartmentApproval != 2
                                                                    && p.Closed != true && p.Canceled != true && (p.CancelRequestNumber == null || p.CancelRequestNumber == 0));
        }

        /// <summary>Whether an approved vacation of the employee ends on the day before the permission.</summary>
        public bool CheckEmpHaveVacationBeforPermitionDate(DateTime permissionDate, int employeeId)
        {
            DateTime dayBefore = permissionDate.Date.AddDays(-1);
            return LiveRequests(employeeId).Any(p => p.DepartmentApproval == 1 && p.ToDate.Date == dayBefore);
        }

        /// <summary>Whether an approved vacation of the employee starts on the day after the permission.</summary>
        public bool CheckEmpHaveVacationAfterPermitionDate(DateTime permissionDate, int employeeId)
        {
            DateTime dayAfter = permissionDate.Date.AddDays(1);
            return LiveRequests(employeeId).Any(p => p.DepartmentApproval == 1 && p.FromDate.Date == dayAfter);
        }

        /// <summary>Whether a live vacation request of the employee overlaps the days.</summary>
        public bool CheckEmpHaveVacationRequestInDate(DateTime fromDate, DateTime toDate, int employeeId)
        {
            return LiveRequests(employeeId).Any(p => p.FromDate.Date <= toDate.Date && p.ToDate.Date >= fromDate.Date);
        }

        public List<LeaveTransaction> GetLeaveTransactionByEmpCode(int employeeCode)
        {
            return _context.LeaveTransaction.AsNoTracking().Where(p => p.EmployeeCode == employeeCode).ToList();
        }

        /// <summary>The employee's live requests that wait for approval.</summary>
        public List<VacationRequest> PendingVacationRequest(int employeeId)
        {
            return LiveRequests(employeeId).Where(p => p.DepartmentApproval == 0).ToList();
        }

        public VacationsBalances GetVacationsBalances(int month, int year, int employeeCode)
        {
            return _context.VacationsBalances.AsNoTracking().FirstOrDefault(p => p.Period == month && p.PYear == year && p.EmployeeCode == employeeCode);
        }

        public VacationCalculationWay GetVacationCalculationWayByCode(int vacationCalcCode)
        {
            return _context.VacationCalculationWays.AsNoTracking().FirstOrDefault(p => p.VacationCalcCode == vacationCalcCode);
        }

        public List<VacationsBalancesModel> GetEmployeeVacationBalances(int employeeCode)
        {
            return _context.VacationsBalances.AsNoTracking().Where(p => p.EmployeeCode == employeeCode)
                .OrderBy(p => p.PYear).ThenBy(p => p.Period)
                .Select(p => new VacationsBalancesModel { PYear = p.PYear, Period = p.Period, TAnnual = p.TAnnual }).ToList();
        }
    }
}
