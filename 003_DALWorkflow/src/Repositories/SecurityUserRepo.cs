using DAL.Workflow.Models;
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

        public int? GetEmployeeCodeByUserId(int userId)
        {
            return _context.SecurityUsers.Where(p => p.SecurityUserCode == userId).Select(p => p.EmployeeCode).FirstOrDefault();
        }

        /// <summary>
        /// The user with the employee it is linked to (EmployeeCode 0 without one); null for an unknown user.
        /// </summary>
        public EmployeeInfo GetEmployeeByUserCode(int userCode)
        {
            return _context.SecurityUsers.AsNoTracking().Where(p => p.SecurityUserCode == userCode)
                .Select(p => new EmployeeInfo
                {
                    UserId = p.SecurityUserCode,
                    EmployeeCode = p.EmployeeCode ?? 0,
                    Active = p.Active,
                    Name = p.Name,
                    English_Name = p.EmployeeCodeNavigation != null ? p.EmployeeCodeNavigation.Name : p.Name,
                    Arabic_Name = p.EmployeeCodeNavigation != null ? p.EmployeeCodeNavigation.ArabicName : p.Arabic_Name,
                    EMail = p.Email,
                    Mobile = p.Mobile
                }).FirstOrDefault();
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
