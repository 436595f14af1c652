/*
 * Declares one bool existence check for an employee code and a request date.
 */
using System;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICompensationDayOfRequestRepo
    {
        bool CheckExistRequestWithMission(int employeeCode, DateTime requestDate);
    }
}
