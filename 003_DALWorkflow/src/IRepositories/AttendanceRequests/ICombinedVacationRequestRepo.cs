/*
 * Data access for vacation requests, keyed by long ids, which may be combined under a shared unit
 * number. Callers check for overlaps before saving: vacations around a permission date, requests
 * inside a date range, and duplicate replacements, vacations and leave transactions. It also reads
 * balances, leave transactions and calculation ways. It loads requests by id in several forms,
 * adds, edits and removes them, and saves their signatures.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICombinedVacationRequestRepo
    {
        bool CheckEmpHaveVacationBeforPermitionDate(DateTime permissionDate, int employeeId);
        bool CheckEmpHaveVacationAfterPermitionDate(DateTime permissionDate, int employeeId);
        bool CheckEmpHaveVacationRequestInDate(DateTime fromDate, DateTime toDate, int employeeId);
        List<LeaveTransaction> GetLeaveTransactionByEmpCode(int employeeCode);
        List<VacationRequest> PendingVacationRequest(int employeeId);
        /// <summary>
        /// Returns one VacationsBalances row, which holds an employee's balances for a PYear and
        /// Period; the arguments come in the order month, year, employee.
        /// </summary>
        VacationsBalances GetVacationsBalances(int month, int year, int employeeCode);
        VacationCalculationWay GetVacationCalculationWayByCode(int vacationCalcCode);
        List<VacationsBalancesModel> GetEmployeeVacationBalances(int employeeCode);
        VacationRequest GetById(long id);
        VacationRequest GetByIdForCancel(long id);
        VacationRequest GetWithOutSigById(long id);
        /// <summary>
        /// Requests of one combined group share a unitNumber; GetMaxUnitNumber returns the largest
        /// unit number as a long.
        /// </summary>
        List<VacationRequest> CombinedVacationsRequestDetails(long unitNumber);
        long GetMaxUnitNumber();
        int GetRequestTrack(long vacationRequestId);
        void Add(VacationRequest entity);
        void Edit(VacationRequest entity);
        /// <summary>
        /// Unlike Add and Edit, Remove takes only the request id.
        /// </summary>
        void Remove(long vacationRequestId);
        void SaveRequestSignatures(VacationRequest entity);
        bool CheckDuplicateReplacementRequest(VacationRequest entity, long vacationRequestId);
        bool CheckDuplicateReplacementVacation(VacationRequest entity);
        bool CheckDuplicateVacationRequest(VacationRequest entity, long vacationRequestId);
        bool CheckDuplicateLeaveTransaction(VacationRequest entity);
        IQueryable<VacationRequest> GetVacationForCheckRepeat(long? vacationRequestId, int vacationCode, int employeeId);
        /// <summary>
        /// Returns a whole number of days for one employee and vacation type between fromDate and
        /// toDate, given a unitNumber.
        /// </summary>
        int GetVacationDaysInPeriod(int employeeId, byte vacationTypeId, DateTime fromDate, DateTime toDate, long unitNumber);
        VacationRequest CheckIfEmpHaveVacationByTime(int employeeId, DateTime fromDate, DateTime toDate);
    }
}
