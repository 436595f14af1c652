/*
 * Contract for fingerprints logged outside a project: a list filtered by nullable employee, date
 * range, section and department, a read by id, and a save taking the acting user that reports
 * success as bool.
 */
using DAL.Workflow.Models;
using Models.Workflow;
using System;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.AttendanceRequests
{
    public interface IFingerprintsOutsideProjectAppService
    {
        List<EmployeeFingerAreaPointgModel> GetEmployeeFingerprintsOutsideProject(int? employeeCode, DateTime? srchDate, DateTime? SrchToDate, int? SrchSectionCode, int? SrchDepartmentCode);
        FingerAreaLogInProjectDto GetById(int id);
        bool SaveFingerAreaLogInProjects(FingerAreaLogsModel model, int actionBy);
    }
}
