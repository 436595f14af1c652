using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using System.Linq;
using System.Collections.Generic;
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
        /// The employee with the names of their department, section and position, in both
        /// languages (a template picks the one it shows, so the language does not narrow them);
        /// null when there is no such employee. The branch is the current one, whose database the
        /// context opens.
        /// </summary>
        public EmployeeInfo GetEmployeeInfo(int employeeCode, Languages language, int branchId = 0)
        {
            return (from employee in _context.Employees
                    where employee.EmployeeCode == employeeCode
                    from department in _context.Departments.Where(p => p.DepartmentCode == employee.DepartmentCode).DefaultIfEmpty()
                    from section in _context.Sections.Where(p => p.SectionCode == employee.SectionCode).DefaultIfEmpty()
                    from position in _context.Positions.Where(p => p.PositionCode == employee.PositionCode).DefaultIfEmpty()
                    select new EmployeeInfo
                    {
                        EmployeeCode = employee.EmployeeCode,
                        English_Name = employee.Name,
                        Arabic_Name = employee.ArabicName,
                        DepartmentName = department.Name,
                        DepartmentNameAr = department.ArabicName,
                        SectionName = section.Name,
                        SectionNameAr = section.ArabicName,
                        PositionName = position.Name,
                        PositionNameAr = position.ArabicName,
                        LevelCode = employee.LevelCode
                    }).FirstOrDefault();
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
    }
}
