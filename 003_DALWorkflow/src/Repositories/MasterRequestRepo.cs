using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// The base of the repositories whose requests are master requests with one detail row each: it
    /// lists and reads the master requests, and the derived repositories add their detail.
    /// </summary>
    public class MasterRequestRepo : IMasterRequestRepo
    {
        protected WorkflowContext _context;

        public MasterRequestRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The requests that the searching user made or that belong to the employees linked to that
        /// user, of the searched request type, newest first. The filters apply unless quick search
        /// is on with a term; then the given predicate (if any) replaces them.
        /// </summary>
        public IQueryable<WfMasterRequest> GetAll(RequestSearchModel search, Expression<Func<WfMasterRequest, bool>> predicate = null)
        {
            var secUserEmployees = _context.SecurityUserEmployees.AsNoTracking().Where(p => p.SecurityUserCode == search.SrchUserId).Select(p => (int?)p.EmployeeCode);

            var requests = _context.WfMasterRequests
                .WhereIf(search.SrchRequestType.HasValue, p => p.RequestTypeCode == search.SrchRequestType)
                .Where(p => p.CreatedBy == search.SrchUserId || secUserEmployees.Contains(p.EmployeeCode));

            if (!search.IsQuickSearch || string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                requests = requests
                    .WhereIf(search.FromRequestDate.HasValue, p => p.RequestDate.Date >= search.FromRequestDate)
                    .WhereIf(search.ToRequestDate.HasValue, p => p.RequestDate.Date <= search.ToRequestDate)
                    .WhereIf(search.SrchMainType.HasValue, p => p.MainType == search.SrchMainType)
                    .WhereIf(search.SrchEmployeeId.HasValue, p => p.EmployeeCode == search.SrchEmployeeId)
                    .Where(p => (search.DeptPending && p.DepartmentApproval == 0) || (search.DeptAccepted && p.DepartmentApproval == 1)
                    || (search.DeptRefused && p.DepartmentApproval == 2));
            }
            else
            {
                requests = requests.WhereIf(predicate != null, predicate);
            }

            return requests.OrderByDescending(p => p.CreationDate);
        }

        public IQueryable<WfMasterRequest> GetMasterRequestWithOutSigById(int id)
        {
            return _context.WfMasterRequests.Where(p => p.MasterRequestCode == id);
        }

        public IQueryable<WfMasterRequest> GetMasterRequestById(int id)
        {
            return _context.WfMasterRequests.Include(p => p.WfMasterRequestsSignatures).Where(p => p.MasterRequestCode == id);
        }

        public IQueryable<WfMasterRequest> GetDetails(int id)
        {
            return _context.WfMasterRequests.AsNoTracking().Include(p => p.WfMasterRequestsSignatures).Where(p => p.MasterRequestCode == id);
        }

        public void Remove(WfMasterRequest entity)
        {
            _context.WfMasterRequests.Remove(entity);
        }

        /// <summary>
        /// Stages the request's built signatures in place of those it has stored; Commit saves them.
        /// </summary>
        public void SaveRequestSignatures(WfMasterRequest entity)
        {
            if (entity.MasterRequestCode != 0)
            {
                var stored = _context.WfMasterRequestsSignatures.Where(p => p.MasterRequestCode == entity.MasterRequestCode).ToList();
                _context.WfMasterRequestsSignatures.RemoveRange(stored.Where(p => !entity.WfMasterRequestsSignatures.Contains(p)));
            }
            foreach (var signature in entity.WfMasterRequestsSignatures)
            {
                if (_context.Entry(signature).State == EntityState.Detached)
                    _context.WfMasterRequestsSignatures.Add(signature);
            }
        }
    }
}
