using System;
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;
using DAL.Workflow.Models;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.General;
using System.Linq;
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.IRepositories
{
    public interface IWfCommenRepo
    {
        IQueryable<Position> GetAllPositionsAsQueryable();
        IQueryable<Department> GetAllDepartmentsAsQueryable();
        Section GetSectionByCode(string sectionCode);
        UserType GetUserType(int userTypeId);
        WfRequestStatus GetRequestStatusById(byte requestStatusCode);
        bool CheckEmployeeFullOptionByUserCode(int userCode, int employeeCode);
        WfRequestType GetRequestType(int requestTypeId);
        bool CheckEmployeePrivilageRequest(int userCode, List<int> employeeCodes, string countryCode, int action = 0);
        int GetClosingYear();
        int GetClosingMonth(int closingYear);
        Lookup GetCostCenterById(string costCenterCode);
        AppModule GetAppModuleById(int? appModuleCode);
        NotificationTemplate GetTemplateByNotificationTypeForRequest(int notificationTypeCode, int requestTypeCode, int branchId = 0);
        Division GetDivision(string divisionCode);
        Department GetDepartmentByCode(string departmentCode);
        EmailTemplate GetEmailTemplateByCode(int emailTemplateCode, int branchId = 0);
        EmailTemplate GetEmailTemplate(int templateTypeCode, int levelCode, int? requestTypeCode = null, int branchId = 0, int languageId = 0);
        ShiftsType GetShiftsType(int shiftCode);
        bool CheckSignatureRefusedComentMandatory(int requestTypeId);
        bool CheckSignatureApprovedComentMandatory(int requestTypeId);
        Position GetPositionByCode(string positionCode);
        Section GetSection(string sectionCode);
        bool CheckAuthorization(int userCode, int privilegeCode);
        List<RequestSignaturesFile> GetRequestsSingFiles(int requestCode, int requestTypeCode);
        bool RequestDateIsValid(DateTime requestDate, DateTime currentDate, int dayNum, out DateTime? minDate, out DateTime? maxDate);
    }
}
