/*
 * Maps between security users and employees and reads mobile tokens for a set of user ids.
 */
using DAL.Workflow.Models;
using DAL.Workflow.Entities;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface ISecurityUserRepo
    {
        SecurityUser GetById(int id);
        SecurityUser GetByEmployeeCode(int employeeCode);
        /// <summary>
        /// Returns int?, so callers must handle a missing employee code.
        /// </summary>
        int? GetEmployeeCodeByUserId(int userId);
        EmployeeInfo GetEmployeeByUserCode(int userCode);
        List<int> GetUsersFromMobileToken(List<int> userIds);
        List<string> GetMobileTokens(List<int> userIds);
    }
}
