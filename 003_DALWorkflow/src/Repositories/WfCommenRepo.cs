using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Repository for the data that many requests share, such as positions and departments.
    /// </summary>
    public class WfCommenRepo : IWfCommenRepo
    {
        private readonly WorkflowContext _context;

        public WfCommenRepo(WorkflowContext context)
        {
            _context = context;
        }

        public IQueryable<Position> GetAllPositionsAsQueryable()
        {
            return _context.Positions;
        }

        public IQueryable<Department> GetAllDepartmentsAsQueryable()
        {
            return _context.Departments;
        }

        public Section GetSectionByCode(string sectionCode)
        {
            return _context.Sections.FirstOrDefault(p => p.SectionCode == sectionCode);
        }

        public UserType GetUserType(int userTypeId)
        {
            return _context.UserTypes.FirstOrDefault(p => p.UserTypeId == userTypeId);
        }
    }
}
