using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The groups of the program's users.
    /// </summary>
    public class SecurityGroupRepo : ISecurityGroupRepo
    {
        private readonly WorkflowContext _context;

        public SecurityGroupRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The groups open to the user: those of the users at the user's locations (SecurityUserLocation).
        /// </summary>
        public List<SecurityGroup> GetAll(int userId)
        {
            var locations = _context.SecurityUserLocations.Where(p => p.SecurityUserCode == userId).Select(p => p.LocationCode);
            var groups = _context.SecurityUserLocations.Where(p => locations.Contains(p.LocationCode))
                .Select(p => p.SecurityUserCodeNavigation.SecurityGroupCode);
            return _context.Set<SecurityGroup>().AsNoTracking().Where(p => groups.Contains(p.SecurityGroupCode))
                .OrderBy(p => p.SecurityGroupCode).ToList();
        }
    }
}
