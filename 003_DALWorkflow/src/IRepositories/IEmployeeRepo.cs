using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using System;

namespace DAL.Workflow.IRepositories
{
    public interface IEmployeeRepo
    {
        int GetEmployeeType(int employeeCode, int userTypeId, int userId, string hirarchyCode = "", string otherSectionCode = "");
        int GetEmployeeTypeAcadmicSection(int employeeCode, int userTypeId, int userId, int assignmentCode);
        EmployeeInfo GetEmployeeInfo(int employeeCode, Languages language, int branchId = 0);
        Employee GetById(int employeeCode);
        void GetEmployeeWorkMinutes(int employeeCode, DateTime date, int startPeriod, out string acTimeIn, out string acTimeOut);
        TimeAttendance GetEmployeeOverTimeMinutes(int employeeCode, DateTime date, int startPeriod);
        TimeAttendance GetEmployeeAttendance(int employeeCode, DateTime date, int startPeriod, long? requestId);
        string GetEmployeeShiftType(int employeeCode, DateTime date, int startPeriod);
        int GetEmployeeType(int employeeCode, int userTypeId);
        EmployeesExtend GetEmployeesExtend(int employeeCode);
    }
}
