using DAL.Workflow.Entities;
using System;
using System.Collections.Generic;
using DAL.Workflow.Models;

namespace DAL.Workflow.IRepositories
{
    public interface IEmployeeRepo
    {
        int GetEmployeeType(int employeeCode, int userTypeId, int userId, string hirarchyCode = "", string otherSectionCode = "");
        int GetEmployeeTypeAcadmicSection(int employeeCode, int userTypeId, int userId, int assignmentCode);
        EmployeeInfo GetEmployeeInfo(int employeeCode, Languages language, int branchId = 0);
        List<SalaryItemModel> GetEmployeeSalaryDetails(int employeeCode, Languages language);
        string GetEmployeeSectionCode(int employeeCode);
        string GetEmployeeCostCenter(int employeeCode);
        double? GetEmployeeBasicSalary(int employeeCode);
        int GetEmployeeTypeForClient(int employeeCode, int userTypeId, int userId, string connectionString);
        int GetEmployeeType(int employeeCode, int userTypeId);
        EmployeeOverTimeAttandace GetEmployeeOverTimeMinutes(int employeeCode, DateTime attendanceDate, int startPeriodTransaction);
        List<EmployeeOverTimeAttandace> GetEmployeeLstOverTimeMinutes(List<int> employeeCodes, DateTime attendanceDate, int startPeriodTransaction);
        int GetNationalityTypeForEmp(int employeeCode);
        Employee GetById(int employeeCode);
    }
}
