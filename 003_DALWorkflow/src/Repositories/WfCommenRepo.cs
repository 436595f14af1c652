using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;
using System;
using Microsoft.EntityFrameworkCore;
using DAL.Workflow.Models;
using DAL.Workflow.Entities.BasicData;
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

        public WfRequestStatus GetRequestStatusById(byte requestStatusCode)
        {
            return _context.WfRequestStatus.AsNoTracking().FirstOrDefault(p => p.RequestStatusCode == requestStatusCode);
        }

        /// <summary>
        /// Whether the user has full options over the employee: the user's employee manages the
        /// employee's section, department or division.
        /// </summary>
        public bool CheckEmployeeFullOptionByUserCode(int userCode, int employeeCode)
        {
            int? userEmployee = _context.SecurityUsers.Where(p => p.SecurityUserCode == userCode).Select(p => p.EmployeeCode).FirstOrDefault();
            if (userEmployee == null)
                return false;
            return _context.Employees.Any(e => e.EmployeeCode == employeeCode &&
                (_context.Sections.Any(s => s.SectionCode == e.SectionCode && s.ManagerCode == userEmployee) ||
                 _context.Departments.Any(d => d.DepartmentCode == e.DepartmentCode && d.ManagerCode == userEmployee) ||
                 _context.Divisions.Any(v => v.DivisionCode == e.DivisionCode && v.ManagerCode == userEmployee)));
        }

        public WfRequestType GetRequestType(int requestTypeId)
        {
            return _context.WfRequestTypes.AsNoTracking().FirstOrDefault(p => p.RequestTypeId == requestTypeId);
        }

        /// <summary>
        /// Whether the user may file a request for every one of the employees: an employee is the
        /// user's own, or one the user has full options over. The branch database holds one country,
        /// so the country code narrows nothing further; the action (add, edit) is the same check.
        /// </summary>
        public bool CheckEmployeePrivilageRequest(int userCode, List<int> employeeCodes, string countryCode, int action = 0)
        {
            int? userEmployee = _context.SecurityUsers.Where(p => p.SecurityUserCode == userCode).Select(p => p.EmployeeCode).FirstOrDefault();
            return employeeCodes.All(code => code == userEmployee || CheckEmployeeFullOptionByUserCode(userCode, code));
        }

        /// <summary>
        /// The last closed payroll year (table Closing); the current year when nothing is closed.
        /// </summary>
        public int GetClosingYear()
        {
            return _context.Closings.Select(p => (int?)p.Pyear).Max() ?? DateTime.Today.Year;
        }

        /// <summary>
        /// The last closed period of the year; the current month when nothing of it is closed.
        /// </summary>
        public int GetClosingMonth(int closingYear)
        {
            return _context.Closings.Where(p => p.Pyear == closingYear).Select(p => (int?)p.Period).Max() ?? DateTime.Today.Month;
        }

        public Lookup GetCostCenterById(string costCenterCode)
        {
            return _context.CostCenter.AsNoTracking().Where(p => p.CostCenterCode == costCenterCode)
                .Select(p => new Lookup { LookupName = p.Name, LookupNameAr = p.Arabic_Name }).FirstOrDefault();
        }

        public AppModule GetAppModuleById(int? appModuleCode)
        {
            return _context.AppModules.FirstOrDefault(p => p.AppModuleCode == appModuleCode);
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

        public ShiftsType GetShiftsType(int shiftCode)
        {
            return _context.Set<ShiftsType>().AsNoTracking().FirstOrDefault(p => p.ShiftCode == shiftCode);
        }

        /// <summary>
        /// Whether the request type asks a signer who refuses for a comment.
        /// </summary>
        public bool CheckSignatureRefusedComentMandatory(int requestTypeId)
        {
            return _context.WfRequestTypes.AsNoTracking().Any(p => p.RequestTypeId == requestTypeId && p.SignatureRefusedComentMandatory);
        }

        /// <summary>
        /// Whether the request type asks a signer who approves for a comment.
        /// </summary>
        public bool CheckSignatureApprovedComentMandatory(int requestTypeId)
        {
            return _context.WfRequestTypes.AsNoTracking().Any(p => p.RequestTypeId == requestTypeId && p.SignatureApprovedCommentMandatory);
        }

        public Position GetPositionByCode(string positionCode)
        {
            return _context.Positions.AsNoTracking().FirstOrDefault(p => p.PositionCode == positionCode);
        }

        public Section GetSection(string sectionCode)
        {
            return _context.Sections.AsNoTracking().FirstOrDefault(p => p.SectionCode == sectionCode);
        }

        /// <summary>
        /// Whether the user's security group holds the privilege (SecurityPrivilege rows of the
        /// group).
        /// </summary>
        public bool CheckAuthorization(int userCode, int privilegeCode)
        {
            var groupCode = _context.SecurityUsers.Where(p => p.SecurityUserCode == userCode).Select(p => p.SecurityGroupCode);
            return _context.SecurityPrivilege.AsNoTracking().Any(p => p.PrivilegeCode == privilegeCode && groupCode.Contains(p.SecurityGroupCode));
        }

        /// <summary>
        /// The files that the signers of a request attached, by request code and request type.
        /// </summary>
        public List<RequestSignaturesFile> GetRequestsSingFiles(int requestCode, int requestTypeCode)
        {
            return _context.RequestSignaturesFiles.AsNoTracking().Where(p => p.RequestCode == requestCode && p.RequestTypeCode == requestTypeCode).ToList();
        }

        /// <summary>
        /// Whether a request date lies within dayNum days of the current date, either way. A date
        /// after the window gives its last day (minDate), one before it its first day (maxDate).
        /// </summary>
        public bool RequestDateIsValid(DateTime requestDate, DateTime currentDate, int dayNum, out DateTime? minDate, out DateTime? maxDate)
        {
            minDate = null;
            maxDate = null;
            if (requestDate.Date > currentDate.Date.AddDays(dayNum))
                minDate = currentDate.Date.AddDays(dayNum);
            else if (requestDate.Date < currentDate.Date.AddDays(-dayNum))
                maxDate = currentDate.Date.AddDays(-dayNum);
            return minDate == null && maxDate == null;
        }
    }
}
