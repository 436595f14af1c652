/*
 * Declares one lookup of a delegation model for an employee, a date, a request type and an
 * optional requester.
 */
using DAL.Workflow.Models;
using System;

namespace DAL.Workflow.IRepositories
{
    public interface IEmployeeDelegationRepo
    {
        EmployeeDelegationModel GetDelegatorUserId(DateTime date, int employeeCode, RequestType requestType, int? requesterEmployeeCode);
    }
}
