/*
 * Declares employee lookups for the workflow. They return an employee's type relative to a user,
 * profile and salary details, section, cost center and basic salary, attendance, work times and
 * shift for a date and period, and overtime minutes.
 */
using DAL.Workflow.Entities;
using System;
using System.Collections.Generic;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories
{
    public interface IEmployeeRepo
    {
        /// <summary>
        /// hirarchyCode and otherSectionCode default to empty strings. A two-argument
        /// GetEmployeeType overload is declared further down.
        /// </summary>
        int GetEmployeeType(int employeeCode, int userTypeId, int userId, string hirarchyCode = "", string otherSectionCode = "");
        int GetEmployeeTypeAcadmicSection(int employeeCode, int userTypeId, int userId, int assignmentCode);
        /// <summary>
        /// branchId defaults to 0, so callers that leave it out pass 0.
        /// </summary>
        EmployeeInfo GetEmployeeInfo(int employeeCode, Languages language, int branchId = 0);
        List<SalaryItemModel> GetEmployeeSalaryDetails(int employeeCode, Languages language);
        string GetEmployeeSectionCode(int employeeCode);
        string GetEmployeeCostCenter(int employeeCode);
        /// <summary>
        /// Returns a nullable double, so callers must handle a missing salary.
        /// </summary>
        double? GetEmployeeBasicSalary(int employeeCode);
        /// <summary>
        /// Takes its own connection string, unlike the other members here.
        /// </summary>
        int GetEmployeeTypeForClient(int employeeCode, int userTypeId, int userId, string connectionString);
        Employee GetById(int employeeCode);
        string GetEmployeeGeneralTypeName(int generalTypeCode, Languages language);
        /// <summary>
        /// Returns nothing directly; both times come back as strings through out.
        /// </summary>
        void GetEmployeeWorkMinutes(int employeeCode, DateTime date, int startPeriod, out string acTimeIn, out string acTimeOut);
        TimeAttendance GetEmployeeAttendance(int employeeCode, DateTime date, int startPeriod, long? requestId);
        string GetEmployeeShiftType(int employeeCode, DateTime date, int startPeriod);
        int GetEmployeeType(int employeeCode, int userTypeId);
        EmployeesExtend GetEmployeesExtend(int employeeCode);
        EmployeeOverTimeAttandace GetEmployeeOverTimeMinutes(int employeeCode, DateTime attendanceDate, int startPeriodTransaction);
        /// <summary>
        /// List form of GetEmployeeOverTimeMinutes: many employee codes for one date and period.
        /// </summary>
        List<EmployeeOverTimeAttandace> GetEmployeeLstOverTimeMinutes(List<int> employeeCodes, DateTime attendanceDate, int startPeriodTransaction);
        int GetNationalityTypeForEmp(int employeeCode);
    }
}
