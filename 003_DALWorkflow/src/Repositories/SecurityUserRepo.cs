using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Collections.Generic;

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

        /// <summary>
        /// Those of the users who have registered a mobile token, so that a push notification can
        /// reach them.
        /// </summary>
        public List<int> GetUsersFromMobileToken(List<int> userIds)
        {
            return _context.Set<MobileToken>().Where(p => userIds.Contains(p.UserId) && p.Token != null).Select(p => p.UserId).ToList();
        }

        /// <summary>
        /// The mobile device tokens that the users registered.
        /// </summary>
        public List<string> GetMobileTokens(List<int> userIds)
        {
            return _context.Set<MobileToken>().Where(p => userIds.Contains(p.UserId) && p.Token != null).Select(p => p.Token).ToList();
        }
    }
}
