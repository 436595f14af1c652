using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Employees as approvers and as the subject of requests.
    /// </summary>
    public class EmployeeRepo : IEmployeeRepo
    {
        private readonly WorkflowContext _context;

        public EmployeeRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The employee code of the approver that a track step's user type names for the given
        /// employee (or, with no employee, for the employee of the given user); 0 when there is none.
        /// A hierarchy code replaces the employee's department, another section code the employee's
        /// section.
        /// </summary>
        public int GetEmployeeType(int employeeCode, int userTypeId, int userId, string hirarchyCode = "", string otherSectionCode = "")
        {
            if (userTypeId == (int)UserTypeEnum.SpecificUser || (userTypeId == (int)UserTypeEnum.Employee && employeeCode == 0))
                return _context.SecurityUsers.Where(p => p.SecurityUserCode == userId).Select(p => p.EmployeeCode).FirstOrDefault() ?? 0;
            if (userTypeId == (int)UserTypeEnum.Employee)
                return employeeCode;

            var employee = _context.Employees.FirstOrDefault(p => p.EmployeeCode == employeeCode);
            if (employee == null)
                return 0;

            int? managerCode = null;
            switch ((UserTypeEnum)userTypeId)
            {
                case UserTypeEnum.SectionManager:
                    var sectionCode = string.IsNullOrEmpty(otherSectionCode) ? employee.SectionCode : otherSectionCode;
                    managerCode = _context.Sections.Where(p => p.SectionCode == sectionCode).Select(p => p.ManagerCode).FirstOrDefault();
                    break;
                case UserTypeEnum.DepartmentManager:
                    var departmentCode = string.IsNullOrEmpty(hirarchyCode) ? employee.DepartmentCode : hirarchyCode;
                    managerCode = _context.Departments.Where(p => p.DepartmentCode == departmentCode).Select(p => p.ManagerCode).FirstOrDefault();
                    break;
                case UserTypeEnum.DivisionManager:
                    managerCode = _context.Divisions.Where(p => p.DivisionCode == employee.DivisionCode).Select(p => p.ManagerCode).FirstOrDefault();
                    break;
            }
            return managerCode ?? 0;
        }

        /// <summary>
        /// As GetEmployeeType, with the section of the academic assignment in place of the
        /// employee's own.
        /// </summary>
        public int GetEmployeeTypeAcadmicSection(int employeeCode, int userTypeId, int userId, int assignmentCode)
        {
            var sectionCode = _context.AssignmentRequests.Where(p => p.MasterRequestCode == assignmentCode).Select(p => p.SectionCode).FirstOrDefault();
            return GetEmployeeType(employeeCode, userTypeId, userId, string.Empty, sectionCode);
        }

        /// <summary>
        /// The employee with the names of their department, section, position and location (in both
        /// languages, whatever the language asked for); null when there is no such employee.
        /// </summary>
        public EmployeeInfo GetEmployeeInfo(int employeeCode, Languages language, int branchId = 0)
        {
            return _context.Employees.Where(p => p.EmployeeCode == employeeCode).Select(p => new EmployeeInfo
            {
                EmployeeCode = p.EmployeeCode,
                English_Name = p.Name,
                Arabic_Name = p.ArabicName,
                LevelCode = p.LevelCode,
                DepartmentName = _context.Departments.Where(d => d.DepartmentCode == p.DepartmentCode).Select(d => d.Name).FirstOrDefault(),
                DepartmentNameAr = _context.Departments.Where(d => d.DepartmentCode == p.DepartmentCode).Select(d => d.ArabicName).FirstOrDefault(),
                SectionName = _context.Sections.Where(s => s.SectionCode == p.SectionCode).Select(s => s.Name).FirstOrDefault(),
                SectionNameAr = _context.Sections.Where(s => s.SectionCode == p.SectionCode).Select(s => s.ArabicName).FirstOrDefault(),
                PositionName = _context.Positions.Where(s => s.PositionCode == p.PositionCode).Select(s => s.Name).FirstOrDefault(),
                PositionNameAr = _context.Positions.Where(s => s.PositionCode == p.PositionCode).Select(s => s.ArabicName).FirstOrDefault(),
                LocationName = _context.Locations.Where(s => s.LocationCode == p.LocationCode).Select(s => s.Name).FirstOrDefault()
            }).FirstOrDefault();
        }

        public Employee GetById(int employeeCode)
        {
            return _context.Employees.AsNoTracking().FirstOrDefault(p => p.EmployeeCode == employeeCode);
        }

        /// <summary>The employee's clock-in and clock-out on the day; empty when there were none.</summary>
        public void GetEmployeeWorkMinutes(int employeeCode, DateTime date, int startPeriod, out string acTimeIn, out string acTimeOut)
        {
            var attendance = GetEmployeeOverTimeMinutes(employeeCode, date, startPeriod);
            acTimeIn = attendance.AcTimeIn;
            acTimeOut = attendance.AcTimeOut;
        }

        /// <summary>
        /// The employee's attendance on the day: shift times and clock-in and clock-out; a day with
        /// no record comes back empty.
        /// </summary>
        public TimeAttendance GetEmployeeOverTimeMinutes(int employeeCode, DateTime date, int startPeriod)
        {
            return GetEmployeeAttendance(employeeCode, date, startPeriod, null)
                ?? new TimeAttendance { EmployeeCode = employeeCode, AttendanceDate = date.Date };
        }

        /// <summary>The employee's attendance record of the day; null when there is none.</summary>
        public TimeAttendance GetEmployeeAttendance(int employeeCode, DateTime date, int startPeriod, long? requestId)
        {
            return _context.TimeAttendances.AsNoTracking().FirstOrDefault(p => p.EmployeeCode == employeeCode && p.AttendanceDate == date.Date);
        }

        /// <summary>The type of the employee's shift on the day; null when there is no record.</summary>
        public string GetEmployeeShiftType(int employeeCode, DateTime date, int startPeriod)
        {
            return _context.TimeAttendances.Where(p => p.EmployeeCode == employeeCode && p.AttendanceDate == date.Date).Select(p => p.ShiftType).FirstOrDefault();
        }

        /// <summary>As GetEmployeeType, for a step that names no user.</summary>
        public int GetEmployeeType(int employeeCode, int userTypeId)
        {
            return GetEmployeeType(employeeCode, userTypeId, 0);
        }

        public EmployeesExtend GetEmployeesExtend(int employeeCode)
        {
            return _context.EmployeesExtend.AsNoTracking().FirstOrDefault(p => p.EmployeeCode == employeeCode);
        }
    }
}
