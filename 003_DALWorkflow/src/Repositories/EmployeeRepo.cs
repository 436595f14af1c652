using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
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
    }
}
