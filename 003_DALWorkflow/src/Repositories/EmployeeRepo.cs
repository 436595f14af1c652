using DAL.Workflow.Entities;
using System;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using System.Linq;
using SST.Dapper;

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
        /// The employee with the names of their section, department and position in the given
        /// language (Name) and in both, and their user; null for an unknown employee. The branch
        /// is the current one whatever branchId says: one database holds one branch.
        /// </summary>
        public EmployeeInfo GetEmployeeInfo(int employeeCode, Languages language, int branchId = 0)
        {
            return (from e in _context.Employees.AsNoTracking()
                    where e.EmployeeCode == employeeCode
                    let section = _context.Sections.FirstOrDefault(s => s.SectionCode == e.SectionCode)
                    let department = _context.Departments.FirstOrDefault(d => d.DepartmentCode == e.DepartmentCode)
                    let position = _context.Positions.FirstOrDefault(p => p.PositionCode == e.PositionCode)
                    let user = _context.SecurityUsers.FirstOrDefault(u => u.EmployeeCode == e.EmployeeCode)
                    select new EmployeeInfo
                    {
                        EmployeeCode = e.EmployeeCode,
                        UserId = user == null ? 0 : user.SecurityUserCode,
                        Active = user == null ? (byte)0 : user.Active,
                        EMail = user.Email,
                        Mobile = user.Mobile,
                        Name = language == Languages.Arabic ? e.ArabicName : e.Name,
                        English_Name = e.Name,
                        Arabic_Name = e.ArabicName,
                        SectionCode = e.SectionCode,
                        SectionName = section.Name,
                        SectionNameAr = section.ArabicName,
                        DepartmentName = department.Name,
                        DepartmentNameAr = department.ArabicName,
                        PositionName = position.Name,
                        PositionNameAr = position.ArabicName,
                        LevelCode = e.LevelCode
                    }).FirstOrDefault();
        }

        /// <summary>
        /// The employee's salary bands (Salary_Details) with the band names of table Basis.
        /// </summary>
        public List<SalaryItemModel> GetEmployeeSalaryDetails(int employeeCode, Languages language)
        {
            return _context.SalaryDetails.AsNoTracking()
                .Where(p => p.EmployeeCode == employeeCode)
                .OrderBy(p => p.BandCode)
                .Select(p => new SalaryItemModel
                {
                    BandCode = p.BandCode,
                    BandName = language == Languages.Arabic ? p.BandCodeNavigation.Arabic_Name : p.BandCodeNavigation.Name,
                    ItemValue = p.Amount,
                    Amount = p.Amount
                }).ToList();
        }

        public string GetEmployeeSectionCode(int employeeCode)
        {
            return _context.Employees.Where(p => p.EmployeeCode == employeeCode).Select(p => p.SectionCode).FirstOrDefault();
        }

        public string GetEmployeeCostCenter(int employeeCode)
        {
            return _context.Employees.Where(p => p.EmployeeCode == employeeCode).Select(p => p.CostCenterCode).FirstOrDefault();
        }

        /// <summary>
        /// The amount of the basic band (1) when that band counts in the total; null without one.
        /// </summary>
        public double? GetEmployeeBasicSalary(int employeeCode)
        {
            return _context.SalaryDetails.Where(p => p.EmployeeCode == employeeCode && p.BandCode == (int)BasisEnum.Basic && !p.BandCodeNavigation.OutofTotal)
                                         .Select(p => p.Amount).FirstOrDefault();
        }

        /// <summary>
        /// GetEmployeeType on a client branch's database (the connection string): the given
        /// employee, or with none the employee of the given user; 0 when there is none. The
        /// issuer types that callers pass name the requester, not a manager.
        /// </summary>
        public int GetEmployeeTypeForClient(int employeeCode, int userTypeId, int userId, string connectionString)
        {
            if (employeeCode != 0)
                return employeeCode;
            var parameters = new Dictionary<string, object> { { "UserId", userId } };
            return DapperDataLayer.Query<int?>(connectionString, "select EmployeeCode from dbo.SecurityUser where SecurityUserCode = @UserId", parameters).FirstOrDefault() ?? 0;
        }

        public Employee GetById(int employeeCode)
        {
            return _context.Employees.AsNoTracking().FirstOrDefault(p => p.EmployeeCode == employeeCode);
        }

        /// <summary>
        /// The name of the general type (GeneralTypes) in the language; null when there is no such type.
        /// </summary>
        public string GetEmployeeGeneralTypeName(int generalTypeCode, Languages language)
        {
            return _context.GeneralTypes.AsNoTracking().Where(p => p.GeneralTypeCode == generalTypeCode)
                .Select(p => language == Languages.Arabic ? p.Arabic_Name : p.Name).FirstOrDefault();
        }

        /// <summary>The employee's clock-in and clock-out on the day; empty when there were none.</summary>
        public void GetEmployeeWorkMinutes(int employeeCode, DateTime date, int startPeriod, out string acTimeIn, out string acTimeOut)
        {
            var attendance = GetEmployeeOverTimeMinutes(employeeCode, date, startPeriod);
            acTimeIn = attendance.AcTimeIn;
            acTimeOut = attendance.AcTimeOut;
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

        /// <summary>
        /// As GetEmployeeLstOverTimeMinutes, for one employee.
        /// </summary>
        public EmployeeOverTimeAttandace GetEmployeeOverTimeMinutes(int employeeCode, DateTime attendanceDate, int startPeriodTransaction)
        {
            return GetEmployeeLstOverTimeMinutes(new List<int> { employeeCode }, attendanceDate, startPeriodTransaction).First();
        }

        /// <summary>
        /// Each employee's attendance on the day, one row per employee: the check-in and check-out of
        /// the day's attendance record (TimeAttendances), the minutes
        /// between them, the employee's shift (ShiftsTypes), and the overtime after it: for a fixed
        /// shift from its end to the check-out, for a flexible one (time type 2) the minutes worked
        /// beyond its hours. With no check-in or check-out the window is empty and the minutes 0.
        /// A day's punches do not depend on the payroll period, so startPeriodTransaction (the
        /// period's start day) does not narrow them.
        /// </summary>
        public List<EmployeeOverTimeAttandace> GetEmployeeLstOverTimeMinutes(List<int> employeeCodes, DateTime attendanceDate, int startPeriodTransaction)
        {
            var attendances = _context.TimeAttendances.AsNoTracking()
                .Where(p => employeeCodes.Contains(p.EmployeeCode) && p.AttendanceDate == attendanceDate.Date).ToList();
            var shiftCodes = _context.Employees.AsNoTracking().Where(p => employeeCodes.Contains(p.EmployeeCode)).ToDictionary(p => p.EmployeeCode, p => p.ShiftCode ?? 0);
            var shifts = _context.Set<ShiftsType>().AsNoTracking().Where(p => shiftCodes.Values.Contains(p.ShiftCode)).ToList();
            var result = new List<EmployeeOverTimeAttandace>();
            foreach (int employeeCode in employeeCodes.Distinct())
            {
                var day = attendances.FirstOrDefault(p => p.EmployeeCode == employeeCode);
                TimeSpan? timeIn = ReadTime(day?.AcTimeIn);
                TimeSpan? timeOut = ReadTime(day?.AcTimeOut);
                shiftCodes.TryGetValue(employeeCode, out int shiftCode);
                var shift = shifts.FirstOrDefault(p => p.ShiftCode == shiftCode);
                var attendance = new EmployeeOverTimeAttandace
                {
                    EmployeeCode = employeeCode,
                    AttendanceDate = attendanceDate.Date,
                    AcTimeIn = FormatTime(timeIn),
                    AcTimeOut = FormatTime(timeOut),
                    WorkMinutes = timeIn.HasValue && timeOut.HasValue ? (timeOut.Value - timeIn.Value).TotalMinutes : 0,
                    ShiftCode = shiftCode,
                    ShiftTimeFrom = day?.ShiftTimeFrom ?? (shift != null && shift.ShiftTimeTypeCode == 1 ? shift.ShiftTimeFrom : null),
                    ShiftTimeTo = day?.ShiftTimeTo ?? (shift != null && shift.ShiftTimeTypeCode == 1 ? shift.ShiftTimeTo : null),
                    ShiftWorkingHours = shift?.WorkingHours ?? 0,
                    ShifFlexible = shift != null && shift.ShiftTimeTypeCode == 2,
                    IgnoreMinutesBeforeTimeIn = shift != null && shift.IgnoreMinutesBeforeTimeIn,
                    overTimeFrom = string.Empty,
                    overTimeTo = string.Empty
                };
                TimeSpan? shiftEnd = ReadTime(attendance.ShiftTimeTo);
                if (timeIn.HasValue && timeOut.HasValue)
                {
                    attendance.overTimeTo = attendance.AcTimeOut;
                    if (attendance.ShifFlexible)
                    {
                        attendance.overTimeFrom = attendance.AcTimeIn;
                        attendance.overMinutes = Math.Max(0, attendance.WorkMinutes - attendance.ShiftWorkingHours * 60);
                    }
                    else if (shiftEnd.HasValue)
                    {
                        attendance.overTimeFrom = FormatTime(shiftEnd);
                        attendance.overMinutes = Math.Max(0, (timeOut.Value - shiftEnd.Value).TotalMinutes);
                    }
                }
                result.Add(attendance);
            }
            return result;
        }

        private static TimeSpan? ReadTime(string time)
        {
            return TimeSpan.TryParse(time, out TimeSpan value) ? value : (TimeSpan?)null;
        }

        private static string FormatTime(TimeSpan? time)
        {
            return time.HasValue ? time.Value.ToString(@"hh\:mm") : string.Empty;
        }


        /// <summary>
        /// The nationality type (citizen or foreigner) of the employee's nationality; 0 when unknown.
        /// </summary>
        public int GetNationalityTypeForEmp(int employeeCode)
        {
            return (from e in _context.Employees.AsNoTracking()
                    join n in _context.Nationalities.AsNoTracking() on e.NationalityCode equals (short?)n.NationalityCode
                    where e.EmployeeCode == employeeCode
                    select n.NationalityTypeCode).FirstOrDefault() ?? 0;
        }

    }
}
