using DAL.Workflow.Entities.AttendanceRequests;
using System;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICombinedVacationRequestRepo
    {
        VacationRequest CheckIfEmpHaveVacationByTime(int employeeId, DateTime fromDate, DateTime toDate);
        bool CheckEmpHaveVacationRequestInDate(DateTime fromDate, DateTime toDate, int employeeCode);
    }
}
