using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.General;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface IWfCommenRepo
    {
        IQueryable<Position> GetAllPositionsAsQueryable();
        IQueryable<Department> GetAllDepartmentsAsQueryable();
        Section GetSectionByCode(string sectionCode);
        UserType GetUserType(int userTypeId);
        IQueryable<TimePermissionsKind> GetTimePermissionsKind();
        Position GetPositionByCode(string positionCode);
        Section GetSection(string sectionCode);
        Department GetDepartmentByCode(string departmentCode);
        WfRequestType GetRequestType(int requestTypeId);
        bool CheckHoliday(DateTime date);
        bool CheckAuthorization(int userId, int privilegeCode);
        bool CheckEmployeePrivilageRequest(int userId, List<int> employeeCodes, string countryCode, int requestTypeId);
        bool RequestDateIsValid(DateTime requestDate, DateTime submitDate, int top, out DateTime? toDate, out DateTime? fromDate);
        EmailTemplate GetEmailTemplate(int emailTemplateCode, int levelCode, int? requestTypeId, int branchId, int employeeTypeCode);
        MobileNotificationTemplate GetTemplateByNotificationTypeForRequest(int notificationTypeCode, int requestTypeCode, int branchId);
        bool CheckSignatureRefusedComentMandatory(int requestTypeId);
        bool CheckSignatureApprovedComentMandatory(int requestTypeId);
        VacationDue GetEmployeeVacationDue(int year, int employeeCode, int branchId);
        double GetAnnualBalanceByMonth(int month, VacationDue vacationDue);
        double GetAnnualByMonth(int month, VacationDue vacationDue);
        double GetConsumeAnnualByMonth(int month, VacationDue vacationDue);
        double GetDiscountAnnualByMonth(int month, VacationDue vacationDue);
        double GetDayoffBalanceByMonth(int month, VacationDue vacationDue);
        double GetDayoffByMonth(int month, VacationDue vacationDue);
        double GetConsumeDayoffByMonth(int month, VacationDue vacationDue);
        double GetDiscountDayoffByMonth(int month, VacationDue vacationDue);
        double GetHolidayBalanceByMonth(int month, VacationDue vacationDue);
        double GetFourthBalanceByMonth(int month, VacationDue vacationDue);
        double GetConsumeFourthByMonth(int month, VacationDue vacationDue);
        double GetDiscountFourthByMonth(int month, VacationDue vacationDue);
        double GetHolidayByMonth(DateTime balanceDate);
        List<byte> GetVacationTypeCodsByVacationCollectCode(byte vacationCollectCode);
        bool CheckPeriodClosed(int year, int month);
        bool CheckClosingException(int requestTypeId, int userId);
        List<VacationType> GetVacationType();
        List<MissionPlace> GetMissionPlace();
        bool GetOutAutoWeekendDay(int employeeCode);
        int GetVacationCollectCode(byte vacationTypeId);
        List<ConfigParameter> GetConfigParameterByConfigCategory(int configCategory);
        int GetClosingMonth(int year);
        int GetCurrentClosingMonth(int year);
        VacationType GetVacationTypeByVacationCollectCode(byte vacationCollectCode);
        int GetCalculateAccordCodeByEmpCode(int employeeCode);
        double GetHolidayByMonth(DateTime balanceDate, int month);
        List<RequestsFile> GetRequestsFiles(long requestId, int requestSourceCode);
        void SaveRequestsFiles(long requestId, int requestSourceCode, List<RequestsFile> files);
        void AddNotification(Notification notification, List<int> userIds);
    }
}
