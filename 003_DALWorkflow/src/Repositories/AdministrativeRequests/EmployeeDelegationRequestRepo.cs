using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Repository for employee delegation requests; each WfMasterRequest carries one
    /// EmployeeDelegationRequest detail naming the delegation (EmpDelegations) it asks approval for.
    /// </summary>
    public class EmployeeDelegationRequestRepo : MasterRequestRepo, IEmployeeDelegationRequestRepo
    {
        public EmployeeDelegationRequestRepo(WorkflowContext context) : base(context)
        {
        }

        /// <summary>
        /// A request to read or change: tracked, with its signatures, files and delegation detail.
        /// </summary>
        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.WfMasterRequestsFiles)
                .Include(p => p.EmployeeDelegationRequestNavigations)
                .FirstOrDefault();
        }

        public void Add(EmployeeDelegationRequest entity)
        {
            _context.EmployeeDelegationRequests.Add(entity);
        }

        public void Remove(EmployeeDelegationRequest entity)
        {
            _context.EmployeeDelegationRequests.Remove(entity);
        }

        /// <summary>
        /// The request that asks approval for the delegation; 0 when there is none.
        /// </summary>
        public int GetMasterRequestCodeByDelegationId(int delegationId)
        {
            return _context.EmployeeDelegationRequests.Where(p => p.EmpDelegationCode == delegationId)
                .Select(p => p.MasterRequestCode).FirstOrDefault();
        }
    }
}
