using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Entities.BasicData;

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

        public AppModule GetAppModuleById(int? appModuleCode)
        {
            return _context.AppModules.FirstOrDefault(p => p.AppModuleCode == appModuleCode);
        }

        public WfRequestType GetRequestType(int requestTypeCode)
        {
            return _context.WfRequestTypes.FirstOrDefault(p => p.RequestTypeId == requestTypeCode);
        }

        /// <summary>
        /// The mobile notification template of a notification type for a request type; null when
        /// there is none. Templates are read from the current branch's database.
        /// </summary>
        public NotificationTemplate GetTemplateByNotificationTypeForRequest(int notificationTypeCode, int requestTypeCode, int branchId = 0)
        {
            return _context.NotificationTemplates.AsNoTracking().FirstOrDefault(p => p.NotificationTypeCode == notificationTypeCode && p.RequestTypeCode == requestTypeCode);
        }

        public Division GetDivision(string divisionCode)
        {
            return _context.Divisions.FirstOrDefault(p => p.DivisionCode == divisionCode);
        }

        public Department GetDepartmentByCode(string departmentCode)
        {
            return _context.Departments.FirstOrDefault(p => p.DepartmentCode == departmentCode);
        }

        public EmailTemplate GetEmailTemplateByCode(int emailTemplateCode, int branchId = 0)
        {
            return _context.EmailTemplates.AsNoTracking().FirstOrDefault(p => p.EmailTemplateCode == emailTemplateCode);
        }

        /// <summary>
        /// The e-mail template of a template code for an employee level: the one made for that
        /// level, else the one for every level (no level); null when there is neither. Templates
        /// are read from the current branch's database in both languages (the template holds
        /// both), so the branch and language numbers do not narrow them; a request type does not
        /// either, as templates are not kept per request type.
        /// </summary>
        public EmailTemplate GetEmailTemplate(int templateTypeCode, int levelCode, int? requestTypeCode = null, int branchId = 0, int languageId = 0)
        {
            return _context.EmailTemplates.AsNoTracking()
                .Where(p => p.TemplateTypeCode == templateTypeCode && (p.LevelCode == levelCode || p.LevelCode == null))
                .OrderBy(p => p.LevelCode == null)
                .FirstOrDefault();
        }
    }
}
