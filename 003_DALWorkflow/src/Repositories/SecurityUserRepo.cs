using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The program's users and the employees they are.
    /// </summary>
    public class SecurityUserRepo : ISecurityUserRepo
    {
        private readonly WorkflowContext _context;

        public SecurityUserRepo(WorkflowContext context)
        {
            _context = context;
        }

        public SecurityUser GetById(int id)
        {
            return _context.SecurityUsers.Include(p => p.EmployeeCodeNavigation).FirstOrDefault(p => p.SecurityUserCode == id);
        }

        public SecurityUser GetByEmployeeCode(int employeeCode)
        {
            return _context.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == employeeCode);
        }

        /// <summary>The employee of the user; null when the user has none.</summary>
        public Employee GetEmployeeByUserCode(int userCode)
        {
            return _context.SecurityUsers.Where(p => p.SecurityUserCode == userCode).Select(p => p.EmployeeCodeNavigation).FirstOrDefault();
        }
    }
}
