using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using System;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Delegations: an employee hands the signing of some request types to another employee for a
    /// period.
    /// </summary>
    public class EmployeeDelegationRepo : IEmployeeDelegationRepo
    {
        private readonly WorkflowContext _context;

        public EmployeeDelegationRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The user who signs for the employee on that date for that request type, under an active
        /// delegation (RowStatusCode 1) whose details name the type; null when there is none, or when
        /// the delegate is the requester. A delegate with no user comes back with UserId 0.
        /// </summary>
        public EmployeeDelegationModel GetDelegatorUserId(DateTime date, int employeeCode, RequestType requestType, int? requesterEmployeeCode)
        {
            var delegatorId = _context.EmpDelegations
                .Where(p => p.EmployeeId == employeeCode && p.RowStatusCode == (int)RowStatusEnum.Active
                    && p.FromDate.Date <= date.Date && p.ToDate.Date >= date.Date
                    && p.EmpDelegationDetails.Any(d => d.DelegationTypeId == (int)requestType))
                .OrderByDescending(p => p.FromDate)
                .Select(p => p.DelegatorId)
                .FirstOrDefault();
            if (delegatorId == null || delegatorId == requesterEmployeeCode)
                return null;

            var user = _context.SecurityUsers.FirstOrDefault(p => p.EmployeeCode == delegatorId);
            return new EmployeeDelegationModel
            {
                UserId = user?.SecurityUserCode ?? 0,
                EmployeeCode = delegatorId.Value,
                Active = user?.Active ?? 0,
                Name = user?.Name,
                ArabicName = user?.Arabic_Name,
                Email = user?.Email,
                Mobile = user?.Mobile
            };
        }
    }
}
