using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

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

        /// <summary>
        /// The conditions a request meets, each with its position condition and the condition's
        /// names and category.
        /// </summary>
        public IEnumerable<WfMasterRequestsCondition> GetMasterRequestsCondition(int masterRequestCode)
        {
            return _context.WfMasterRequestsConditions.AsNoTracking()
                .Include(p => p.PositionConditionCodeNavigaton)
                .ThenInclude(p => p.ConditionCodeNavgation)
                .Where(p => p.MasterRequestCode == masterRequestCode)
                .ToList();
        }

        /// <summary>
        /// The files that the signers of a request attached, each with its signature (for the step).
        /// </summary>
        public IEnumerable<MasterRequestsSignatureFile> GetMasterRequestsSignatureFiles(int masterRequestCode)
        {
            return _context.MasterRequestsSignatureFiles.AsNoTracking()
                .Include(p => p.MasterRequestsSignature)
                .Where(p => p.MasterRequestsSignature.MasterRequestCode == masterRequestCode)
                .ToList();
        }

        /// <summary>
        /// The step of a signature; 0 when there is no such signature.
        /// </summary>
        public int GetSignatureStepNumber(int masterRequestSignatureCode)
        {
            return _context.WfMasterRequestsSignatures.Where(p => p.MasterRequestSignatureCode == masterRequestSignatureCode).Select(p => p.StepNumber).FirstOrDefault();
        }

        public IEnumerable<WfMasterRequestsSignature> GetMasterRequestsSignatures(int masterRequestCode)
        {
            return _context.WfMasterRequestsSignatures.AsNoTracking().Where(p => p.MasterRequestCode == masterRequestCode).ToList();
        }

        /// <summary>
        /// The signature that a new request's notification asks for: the first unsigned one, by
        /// step; 0 when every signature is done.
        /// </summary>
        public int GetSignatureIdForNotificationFirstSign(int masterRequestCode)
        {
            return _context.WfMasterRequestsSignatures
                .Where(p => p.MasterRequestCode == masterRequestCode && p.Approved == 0)
                .OrderBy(p => p.StepNumber).ThenBy(p => p.MasterRequestSignatureCode)
                .Select(p => p.MasterRequestSignatureCode)
                .FirstOrDefault();
        }

        /// <summary>
        /// Whether the employee has a request of the type still waiting for approval, not cancelled.
        /// </summary>
        public bool HavePendingRequest(int employeeCode, int requestTypeCode)
        {
            return _context.WfMasterRequests.Any(p => p.EmployeeCode == employeeCode && p.RequestTypeCode == requestTypeCode
                && p.DepartmentApproval == 0 && p.Canceled != true);
        }

        public void Add(WfMasterRequest entity)
        {
            _context.WfMasterRequests.Add(entity);
        }

        /// <summary>
        /// Stages the request's own columns as changed, and its file rows as the request now names
        /// them: stored files it no longer names go, new names are added.
        /// </summary>
        public void Edit(WfMasterRequest entity)
        {
            _context.Entry(entity).State = EntityState.Modified;
            var files = entity.WfMasterRequestsFiles ?? new List<WfMasterRequestsFile>();
            var stored = _context.WfMasterRequestsFiles.Where(p => p.MasterRequestCode == entity.MasterRequestCode).ToList();
            _context.WfMasterRequestsFiles.RemoveRange(stored.Where(p => !files.Any(f => f.FileName == p.FileName)));
            entity.WfMasterRequestsFiles = stored.Where(p => files.Any(f => f.FileName == p.FileName)).ToList();
            foreach (var file in files.Where(f => !stored.Any(p => p.FileName == f.FileName)))
            {
                entity.WfMasterRequestsFiles.Add(new WfMasterRequestsFile { MasterRequestCode = entity.MasterRequestCode, FileName = file.FileName });
            }
        }

        /// <summary>
        /// True when some request names masterRequestCode as the request it cancels. The request
        /// lists call it for each row while their own query is still being read, so it asks on a
        /// connection of its own.
        /// </summary>
        public bool TrackCanceledExist(int masterRequestCode)
        {
            return DALTATO.Dapper.DapperDataLayer.Query<int>(ConnectionManager.BranchConnectionString,
                "SELECT MasterRequestCode FROM WF_MasterRequests WHERE CancelRequestNumber = @MasterRequestCode",
                new Dictionary<string, object> { { "MasterRequestCode", masterRequestCode } }).Any();
        }

    }
}
