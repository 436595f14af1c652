using System.Threading.Tasks;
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

        public Position GetPositionByCode(string positionCode)
        {
            return _context.Positions.AsNoTracking().FirstOrDefault(p => p.PositionCode == positionCode);
        }

        public Section GetSection(string sectionCode)
        {
            return _context.Sections.AsNoTracking().FirstOrDefault(p => p.SectionCode == sectionCode);
        }

        /// <summary>
        /// Whether the user's security group has the privilege of the screen.
        /// </summary>
        public bool CheckAuthorization(int userId, int privilegeCode)
        {
            var groupCode = _context.SecurityUsers.Where(p => p.SecurityUserCode == userId).Select(p => p.SecurityGroupCode).FirstOrDefault();
            return groupCode.HasValue && _context.SecurityPrivilege.Any(p => p.SecurityGroupCode == groupCode && p.ScreenCode == privilegeCode);
        }

        /// <summary>
        /// The employees whose section, department or division the user's employee manages (see
        /// CheckEmployeeFullOptionByUserCode).
        /// </summary>
        public List<Employee> GetEmployeesFullOptionByUserCode(int userCode)
        {
            int? userEmployee = _context.SecurityUsers.Where(p => p.SecurityUserCode == userCode).Select(p => p.EmployeeCode).FirstOrDefault();
            if (userEmployee == null)
                return new List<Employee>();
            return _context.Employees.AsNoTracking().Where(e =>
                _context.Sections.Any(s => s.SectionCode == e.SectionCode && s.ManagerCode == userEmployee) ||
                _context.Departments.Any(d => d.DepartmentCode == e.DepartmentCode && d.ManagerCode == userEmployee) ||
                _context.Divisions.Any(v => v.DivisionCode == e.DivisionCode && v.ManagerCode == userEmployee)).ToList();
        }

        public List<Position> GetPositionByCods(List<string> positionCodes)
        {
            return _context.Positions.AsNoTracking().Where(p => positionCodes.Contains(p.PositionCode)).ToList();
        }

        public List<Nationality> GetNationality()
        {
            return _context.Nationalities.AsNoTracking().ToList();
        }

        public IQueryable<Division> GetAllDivision()
        {
            return _context.Divisions.AsNoTracking();
        }

        public List<EmployeeLaborOffice> GetAllEmployeeLaborOffices()
        {
            return _context.EmployeeLaborOffices.AsNoTracking().ToList();
        }

        public List<Section> GetSectionByCodes(List<string> sectionCodes)
        {
            return _context.Sections.AsNoTracking().Where(p => sectionCodes.Contains(p.SectionCode)).ToList();
        }

        public List<Department> GetDepartmentByCodes(List<string> departmentCodes)
        {
            return _context.Departments.AsNoTracking().Where(p => departmentCodes.Contains(p.DepartmentCode)).ToList();
        }

        public Task<WfRequestType> GetRequestTypeAsync(int requestTypeId)
        {
            return _context.WfRequestTypes.AsNoTracking().FirstOrDefaultAsync(p => p.RequestTypeId == requestTypeId);
        }

        public List<Establishment> GetEstablishment()
        {
            return _context.Establishments.AsNoTracking().ToList();
        }

        /// <summary>
        /// The user's (first) location, null when none is set, and the user's own employee (0 when none).
        /// </summary>
        public byte? GetLocationCodeByUserCode(int userCode, out int empCode)
        {
            empCode = _context.SecurityUsers.Where(p => p.SecurityUserCode == userCode).Select(p => p.EmployeeCode).FirstOrDefault().GetValueOrDefault();
            return _context.SecurityUserLocations.Where(p => p.SecurityUserCode == userCode)
                .OrderBy(p => p.SecurityUserLocationCode).Select(p => (byte?)p.LocationCode).FirstOrDefault();
        }

        /// <summary>
        /// The employees of the HR state that the user may choose: the user's own and those linked to
        /// the user; with locationMandatory, only those at the user's location.
        /// </summary>
        public IQueryable<Employee> GetEmployeesByUserSearchQueryable(EmployeeSearch search, bool locationMandatory, int userCode, byte hrStatusCode)
        {
            var userEmployees = _context.SecurityUserEmployees.Where(p => p.SecurityUserCode == userCode).Select(p => p.EmployeeCode);
            return _context.Employees.AsNoTracking()
                .Where(p => (p.EmployeeCode == search.EmpCode || userEmployees.Contains(p.EmployeeCode)) && p.HRStatusCode == hrStatusCode)
                .Where(p => !locationMandatory || p.LocationCode == search.LocationCode);
        }

        public IQueryable<Position> GetPositions()
        {
            return _context.Positions.AsNoTracking();
        }

        public Position GetPosition(string positionCode)
        {
            return GetPositionByCode(positionCode);
        }

        /// <summary>
        /// Every module of the application that a help-desk request can be about.
        /// </summary>
        public List<AppModule> GetAppModules()
        {
            return _context.AppModules.AsNoTracking().ToList();
        }

        public IQueryable<TimePermissionsKind> GetTimePermissionsKind()
        {
            return _context.TimePermissionsKinds.AsNoTracking();
        }

        /// <summary>Whether the day falls in an official holiday.</summary>
        public bool CheckHoliday(DateTime date)
        {
            return _context.Holidays.Any(p => p.FromDate.Date <= date.Date && p.ToDate.Date >= date.Date);
        }

        /// <summary>
        /// Whether a request for the day may be submitted on submitDate: within top days after the
        /// day (else toDate is the last day it could be) and no more than top months before it
        /// (else fromDate is the first day it can be).
        /// </summary>
        public bool RequestDateIsValid(DateTime requestDate, DateTime submitDate, int top, out DateTime? toDate, out DateTime? fromDate)
        {
            toDate = null;
            fromDate = null;
            if (submitDate.Date > requestDate.Date.AddDays(top))
                toDate = requestDate.Date.AddDays(top);
            else if (submitDate.Date < requestDate.Date.AddMonths(-top))
                fromDate = requestDate.Date.AddMonths(-top);
            return toDate == null && fromDate == null;
        }

        public bool CheckSignatureRefusedComentMandatory(int requestTypeId)
        {
            return _context.WfRequestTypes.Any(p => p.RequestTypeId == requestTypeId && p.SignatureRefusedComentMandatory);
        }

        public bool CheckSignatureApprovedComentMandatory(int requestTypeId)
        {
            return _context.WfRequestTypes.Any(p => p.RequestTypeId == requestTypeId && p.SignatureApprovedComentMandatory);
        }

        public VacationDue GetEmployeeVacationDue(int year, int employeeCode, int branchId)
        {
            return _context.VacationDue.AsNoTracking().FirstOrDefault(p => p.PYear == year && p.EmployeeCode == employeeCode);
        }

        /// <summary>The month's column of the kind and quantity (e.g. AnnualDue3); 0 when empty.</summary>
        private static double MonthValue(VacationDue vacationDue, string column, int month)
        {
            return (double?)typeof(VacationDue).GetProperty(column + month).GetValue(vacationDue) ?? 0;
        }

        public double GetAnnualBalanceByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "AnnualBalance", month);

        public double GetAnnualByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "AnnualDue", month);

        public double GetConsumeAnnualByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "AnnualConsume", month);

        public double GetDiscountAnnualByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "AnnualDiscount", month);

        public double GetDayoffBalanceByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "DayoffBalance", month);

        public double GetDayoffByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "DayoffDue", month);

        public double GetConsumeDayoffByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "DayoffConsume", month);

        public double GetDiscountDayoffByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "DayoffDiscount", month);

        public double GetHolidayBalanceByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "HolidayBalance", month);

        public double GetFourthBalanceByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "FourthBalance", month);

        public double GetConsumeFourthByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "FourthConsume", month);

        public double GetDiscountFourthByMonth(int month, VacationDue vacationDue) => MonthValue(vacationDue, "FourthDiscount", month);

        /// <summary>The official holiday days of balanceDate's month up to balanceDate.</summary>
        public double GetHolidayByMonth(DateTime balanceDate)
        {
            DateTime monthStart = new DateTime(balanceDate.Year, balanceDate.Month, 1);
            return _context.Holidays.AsNoTracking().Where(p => p.FromDate.Date <= balanceDate.Date && p.ToDate.Date >= monthStart).AsEnumerable()
                .Sum(p => ((p.ToDate.Date < balanceDate.Date ? p.ToDate.Date : balanceDate.Date) - (p.FromDate.Date > monthStart ? p.FromDate.Date : monthStart)).Days + 1);
        }

        public List<byte> GetVacationTypeCodsByVacationCollectCode(byte vacationCollectCode)
        {
            return _context.VacationTypes.Where(p => p.VacationCollectCode == vacationCollectCode).Select(p => p.VacationCode).ToList();
        }

        /// <summary>Whether the payroll closed the month.</summary>
        public bool CheckPeriodClosed(int year, int month)
        {
            return _context.Closings.Any(p => p.Pyear == year && p.Period == month);
        }

        /// <summary>Whether the user may still submit requests of the type into closed months.</summary>
        public bool CheckClosingException(int requestTypeId, int userId)
        {
            return _context.WfRequestTypeClosingExceptions.Any(p => p.RequestTypeId == requestTypeId && p.SecurityUserCode == userId);
        }

        public List<VacationType> GetVacationType()
        {
            return _context.VacationTypes.AsNoTracking().ToList();
        }

        public List<MissionPlace> GetMissionPlace()
        {
            return _context.MissionPlaces.AsNoTracking().ToList();
        }

        /// <summary>Whether the employee's vacations keep their weekend days whole, so that they are not split.</summary>
        public bool GetOutAutoWeekendDay(int employeeCode)
        {
            return _context.Employees.Where(p => p.EmployeeCode == employeeCode).Select(p => p.OutAutoWeekendDay).FirstOrDefault();
        }

        /// <summary>The balance kind the vacation type collects into; 0 for an unknown type.</summary>
        public int GetVacationCollectCode(byte vacationTypeId)
        {
            return _context.VacationTypes.Where(p => p.VacationCode == vacationTypeId).Select(p => (int)p.VacationCollectCode).FirstOrDefault();
        }

        public List<ConfigParameter> GetConfigParameterByConfigCategory(int configCategory)
        {
            return _context.ConfigParameters.AsNoTracking().Where(p => p.ConfigCategory == configCategory).ToList();
        }

        /// <summary>The month of the year that the payroll works on now: the one after the last closed month.</summary>
        public int GetCurrentClosingMonth(int year)
        {
            return GetClosingMonth(year) + 1;
        }

        public VacationType GetVacationTypeByVacationCollectCode(byte vacationCollectCode)
        {
            return _context.VacationTypes.AsNoTracking().FirstOrDefault(p => p.VacationCollectCode == vacationCollectCode);
        }

        public int GetCalculateAccordCodeByEmpCode(int employeeCode)
        {
            return _context.Employees.Where(p => p.EmployeeCode == employeeCode).Select(p => p.CalculateAccordCode).FirstOrDefault() ?? 0;
        }

        /// <summary>The official holiday days of the given month of balanceDate's year, up to balanceDate.</summary>
        public double GetHolidayByMonth(DateTime balanceDate, int month)
        {
            DateTime monthStart = new DateTime(balanceDate.Year, month, 1);
            DateTime monthEnd = monthStart.AddMonths(1).AddDays(-1);
            DateTime until = monthEnd < balanceDate.Date ? monthEnd : balanceDate.Date;
            return until < monthStart ? 0 : GetHolidayByMonth(until);
        }

        public List<RequestsFile> GetRequestsFiles(long requestId, int requestSourceCode)
        {
            return _context.RequestsFiles.AsNoTracking().Where(p => p.RequestId == requestId && p.RequestSourceCode == requestSourceCode).ToList();
        }

        /// <summary>Replaces the stored files of the request by the given ones.</summary>
        public void SaveRequestsFiles(long requestId, int requestSourceCode, List<RequestsFile> files)
        {
            _context.RequestsFiles.RemoveRange(_context.RequestsFiles.Where(p => p.RequestId == requestId && p.RequestSourceCode == requestSourceCode));
            files.ForEach(p => { p.RequestsFileCode = 0; p.RequestId = requestId; p.RequestSourceCode = requestSourceCode; });
            _context.RequestsFiles.AddRange(files);
        }

        /// <summary>Saves an in-app notification and stages a row for each user who is to read it.</summary>
        public void AddNotification(Notification notification, List<int> userIds)
        {
            _context.Notifications.Add(notification);
            _context.SaveChanges();
            _context.NotificationUsers.AddRange(userIds.Distinct().Select(p => new NotificationUser { NotificationCode = notification.NotificationCode, UserId = p }));
        }

        public ShiftsType GetShiftsType(int shiftCode)
        {
            return _context.Set<ShiftsType>().AsNoTracking().FirstOrDefault(p => p.ShiftCode == shiftCode);
        }

        /// <summary>
        /// The files that the signers of a request attached, by request code and request type.
        /// </summary>
        public List<RequestSignaturesFile> GetRequestsSingFiles(int requestCode, int requestTypeCode)
        {
            return _context.RequestSignaturesFiles.AsNoTracking().Where(p => p.RequestCode == requestCode && p.RequestTypeCode == requestTypeCode).ToList();
        }

    }
}
