using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.General;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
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

        public IQueryable<TimePermissionsKind> GetTimePermissionsKind()
        {
            return _context.TimePermissionsKinds.AsNoTracking();
        }

        public Position GetPositionByCode(string positionCode)
        {
            return _context.Positions.AsNoTracking().FirstOrDefault(p => p.PositionCode == positionCode);
        }

        public Section GetSection(string sectionCode)
        {
            return _context.Sections.AsNoTracking().FirstOrDefault(p => p.SectionCode == sectionCode);
        }

        public Department GetDepartmentByCode(string departmentCode)
        {
            return _context.Departments.AsNoTracking().FirstOrDefault(p => p.DepartmentCode == departmentCode);
        }

        public WfRequestType GetRequestType(int requestTypeId)
        {
            return _context.WfRequestTypes.AsNoTracking().FirstOrDefault(p => p.RequestTypeId == requestTypeId);
        }

        /// <summary>Whether the day falls in an official holiday.</summary>
        public bool CheckHoliday(DateTime date)
        {
            return _context.Holidays.Any(p => p.FromDate.Date <= date.Date && p.ToDate.Date >= date.Date);
        }

        /// <summary>Whether the user holds the privilege.</summary>
        public bool CheckAuthorization(int userId, int privilegeCode)
        {
            return _context.SecurityPrivilege.Any(p => p.SecurityUserCode == userId && p.PrivilegeCode == privilegeCode);
        }

        /// <summary>
        /// Whether the user may make requests for every one of the employees: each is the user's own
        /// employee or one linked to the user (SecurityUserEmployees).
        /// </summary>
        public bool CheckEmployeePrivilageRequest(int userId, List<int> employeeCodes, string countryCode, int requestTypeId)
        {
            int? ownEmployee = _context.SecurityUsers.Where(p => p.SecurityUserCode == userId).Select(p => p.EmployeeCode).FirstOrDefault();
            var linked = _context.SecurityUserEmployees.Where(p => p.SecurityUserCode == userId).Select(p => p.EmployeeCode).ToList();
            return employeeCodes.All(p => p == ownEmployee || linked.Contains(p));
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

        /// <summary>
        /// The e-mail template of the event for the employee's level, else the one for all levels;
        /// null when there is neither.
        /// </summary>
        public EmailTemplate GetEmailTemplate(int emailTemplateCode, int levelCode, int? requestTypeId, int branchId, int employeeTypeCode)
        {
            return _context.EmailTemplates.AsNoTracking().Where(p => p.EmailTemplateCode == emailTemplateCode && (p.LevelCode == levelCode || p.LevelCode == null))
                .OrderBy(p => p.LevelCode == null).FirstOrDefault();
        }

        public MobileNotificationTemplate GetTemplateByNotificationTypeForRequest(int notificationTypeCode, int requestTypeCode, int branchId)
        {
            return _context.MobileNotificationTemplates.AsNoTracking().FirstOrDefault(p => p.NotificationTypeCode == notificationTypeCode && p.RequestTypeCode == requestTypeCode);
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

        /// <summary>The last month of the year that the payroll closed; 0 when none.</summary>
        public int GetClosingMonth(int year)
        {
            return _context.Closings.Where(p => p.Pyear == year).Max(p => (int?)p.Period) ?? 0;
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
    }
}
