using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICombinedVacationRequestRepo
    {
        bool CheckEmpHaveVacationBeforPermitionDate(DateTime permissionDate, int employeeId);
        bool CheckEmpHaveVacationAfterPermitionDate(DateTime permissionDate, int employeeId);
        bool CheckEmpHaveVacationRequestInDate(DateTime fromDate, DateTime toDate, int employeeId);
        List<LeaveTransaction> GetLeaveTransactionByEmpCode(int employeeCode);
        List<VacationRequest> PendingVacationRequest(int employeeId);
        VacationsBalances GetVacationsBalances(int month, int year, int employeeCode);
        VacationCalculationWay GetVacationCalculationWayByCode(int vacationCalcCode);
        List<VacationsBalancesModel> GetEmployeeVacationBalances(int employeeCode);
    }
}
