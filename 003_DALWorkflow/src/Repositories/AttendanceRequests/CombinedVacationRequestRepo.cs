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

        /// <summary>The vacation part with what it is shown with, not tracked.</summary>
        public VacationRequest GetById(long id)
        {
            return _context.VacationRequests.AsNoTracking()
                .Include(p => p.EmployeeCodeNavigation)
                .Include(p => p.CreatedByNavigation)
                .Include(p => p.WfRequestStatus)
                .Include(p => p.HRApprovalStatusNavigation)
                .Include(p => p.VacationRequestSignatures)
                .FirstOrDefault(p => p.VacationRequestId == id);
        }

        /// <summary>The vacation part when it can be cancelled: approved, new, and cancelled by nothing yet; else null.</summary>
        public VacationRequest GetByIdForCancel(long id)
        {
            return _context.VacationRequests.AsNoTracking()
                .FirstOrDefault(p => p.VacationRequestId == id && p.DepartmentApproval == 1 && p.MainType == 0 && p.Canceled != true
                                     && !_context.VacationRequests.Any(c => c.CancelRequestNumber == id));
        }

        /// <summary>Tracked, with no related data; null when the id is missing.</summary>
        public VacationRequest GetWithOutSigById(long id)
        {
            return _context.VacationRequests.FirstOrDefault(p => p.VacationRequestId == id);
        }

        /// <summary>The parts of a combined request: the rows of its unit, in date order.</summary>
        public List<VacationRequest> CombinedVacationsRequestDetails(long unitNumber)
        {
            return _context.VacationRequests.AsNoTracking().Where(p => p.UnitNumber == unitNumber).OrderBy(p => p.FromDate).ToList();
        }

        /// <summary>The unit number for a new combined request: one above the highest so far.</summary>
        public long GetMaxUnitNumber()
        {
            return (_context.VacationRequests.Max(p => (long?)p.UnitNumber) ?? 0) + 1;
        }

        public int GetRequestTrack(long vacationRequestId)
        {
            return _context.VacationRequests.Where(p => p.VacationRequestId == vacationRequestId).Select(p => p.TrackCode).FirstOrDefault();
        }

        public void Add(VacationRequest entity)
        {
            _context.VacationRequests.Add(entity);
        }

        public void Edit(VacationRequest entity)
        {
            var stored = _context.VacationRequests.First(p => p.VacationRequestId == entity.VacationRequestId);
            _context.Entry(stored).CurrentValues.SetValues(entity);
        }

        /// <summary>Removes the vacation part with its signatures.</summary>
        public void Remove(long vacationRequestId)
        {
            _context.VacationRequestSignatures.RemoveRange(_context.VacationRequestSignatures.Where(p => p.VacationRequestId == vacationRequestId));
            _context.VacationRequests.RemoveRange(_context.VacationRequests.Where(p => p.VacationRequestId == vacationRequestId));
        }

        /// <summary>Replaces the stored signatures of the vacation part by the entity's collection.</summary>
        public void SaveRequestSignatures(VacationRequest entity)
        {
            _context.VacationRequestSignatures.RemoveRange(_context.VacationRequestSignatures.Where(p => p.VacationRequestId == entity.VacationRequestId));
            _context.VacationRequestSignatures.AddRange(entity.VacationRequestSignatures);
        }

        /// <summary>Whether the replacement employee has a live vacation request of their own in the days.</summary>
        public bool CheckDuplicateReplacementRequest(VacationRequest entity, long vacationRequestId)
        {
            return LiveRequests(entity.ReplacementEmployeeCode.GetValueOrDefault())
                .Any(p => p.VacationRequestId != vacationRequestId && p.FromDate.Date <= entity.ToDate.Date && p.ToDate.Date >= entity.FromDate.Date);
        }

        /// <summary>Whether the payroll recorded leave for the replacement employee in the days.</summary>
        public bool CheckDuplicateReplacementVacation(VacationRequest entity)
        {
            return _context.LeaveTransaction.Any(p => p.EmployeeCode == entity.ReplacementEmployeeCode && p.FromDate.Date <= entity.ToDate.Date && p.ToDate.Date >= entity.FromDate.Date);
        }

        /// <summary>Whether the employee has another live vacation request, of another combined request, in the days.</summary>
        public bool CheckDuplicateVacationRequest(VacationRequest entity, long vacationRequestId)
        {
            return LiveRequests(entity.EmployeeId)
                .Any(p => p.VacationRequestId != vacationRequestId && p.UnitNumber != entity.UnitNumber && p.FromDate.Date <= entity.ToDate.Date && p.ToDate.Date >= entity.FromDate.Date);
        }

        /// <summary>Whether the payroll recorded leave for the employee in the days.</summary>
        public bool CheckDuplicateLeaveTransaction(VacationRequest entity)
        {
            return _context.LeaveTransaction.Any(p => p.EmployeeCode == entity.EmployeeId && p.FromDate.Date <= entity.ToDate.Date && p.ToDate.Date >= entity.FromDate.Date);
        }

        /// <summary>The employee's other live vacations of the type, the latest first.</summary>
        public IQueryable<VacationRequest> GetVacationForCheckRepeat(long? vacationRequestId, int vacationCode, int employeeId)
        {
            return LiveRequests(employeeId).Where(p => p.VacationTypeId == vacationCode && p.VacationRequestId != vacationRequestId).OrderByDescending(p => p.FromDate);
        }

        /// <summary>The days of the type that the employee's live requests of other units take between the dates.</summary>
        public int GetVacationDaysInPeriod(int employeeId, byte vacationTypeId, DateTime fromDate, DateTime toDate, long unitNumber)
        {
            return LiveRequests(employeeId).Where(p => p.VacationTypeId == vacationTypeId && p.UnitNumber != unitNumber && p.FromDate.Date <= toDate.Date && p.ToDate.Date >= fromDate.Date)
                .AsEnumerable()
                .Sum(p => ((p.ToDate.Date < toDate.Date ? p.ToDate.Date : toDate.Date) - (p.FromDate.Date > fromDate.Date ? p.FromDate.Date : fromDate.Date)).Days + 1);
        }

        /// <summary>
        /// The employee's hourly vacation (with a time range), not refused, that covers the days from
        /// fromDate to toDate; null when there is none.
        /// </summary>
        public VacationRequest CheckIfEmpHaveVacationByTime(int employeeId, DateTime fromDate, DateTime toDate)
        {
            var lastDate = toDate.Date < fromDate.Date ? fromDate.Date : toDate.Date;
            return _context.VacationRequests.AsNoTracking()
                .Where(p => p.EmployeeId == employeeId && p.TimeFrom != null && p.TimeTo != null && p.DepartmentApproval != (byte)2)
                .FirstOrDefault(p => p.FromDate.Date <= fromDate.Date && p.ToDate.Date >= lastDate);
        }
    }
}
