using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    /// <summary>
    /// Repository for new job requests; each WfMasterRequest carries one WF_NewJobRequest detail; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class NewJobRequestRepo : MasterRequestRepo, INewJobRequestRepo
    {
        public NewJobRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public WfMasterRequest GetById(int id)
        {
            return GetMasterRequestById(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.NewJobRequestNavigations)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.NewJobRequestNavigations)
                .FirstOrDefault();
        }

        /// <summary>
        /// The request as its page shows it: signatures with their users (and employees), state,
        /// creator, track, and the new job with its section, level, grade and general type, also the
        /// parent's (a cancellation shows its parent's); not tracked.
        /// </summary>
        public new WfMasterRequest GetDetails(int id)
        {
            return base.GetDetails(id)
                .Include(p => p.WfMasterRequestsSignatures).ThenInclude(p => p.UserCodeNavigation).ThenInclude(p => p.EmployeeCodeNavigation)
                .Include(p => p.WfRequestStatus)
                .Include(p => p.CreatedByNavigation)
                .Include(p => p.TrackCodeNavigation)
                .Include(p => p.NewJobRequestNavigations.SectionCodeNavigation)
                .Include(p => p.NewJobRequestNavigations.LevelCodeNavigation)
                .Include(p => p.NewJobRequestNavigations.EmployeeGradeCodeNavigation)
                .Include(p => p.NewJobRequestNavigations.GeneralTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation.NewJobRequestNavigations.SectionCodeNavigation)
                .Include(p => p.ParentRequestNavigation.NewJobRequestNavigations.LevelCodeNavigation)
                .Include(p => p.ParentRequestNavigation.NewJobRequestNavigations.EmployeeGradeCodeNavigation)
                .Include(p => p.ParentRequestNavigation.NewJobRequestNavigations.GeneralTypeCodeNavigation)
                .Include(p => p.ParentRequestNavigation.NewJobRequestNavigations.NewJobRequestConditionNavigations)
                .AsSplitQuery()
                .FirstOrDefault();
        }

        public WfMasterRequest GetWithOutSigById(int id)
        {
            return GetMasterRequestWithOutSigById(id).AsNoTracking()
                .Include(p => p.NewJobRequestNavigations)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.NewJobRequestNavigations)
                .FirstOrDefault();
        }

        /// <summary>
        /// Stages the removal of the request's new job and its conditions; Commit removes them.
        /// </summary>
        public new void Remove(WfMasterRequest entity)
        {
            _context.NewJobRequestConditions.RemoveRange(_context.NewJobRequestConditions.Where(p => p.MasterRequestCode == entity.MasterRequestCode));
            _context.NewJobRequests.Remove(entity.NewJobRequestNavigations);
        }

        public void Add(WF_NewJobRequest entity)
        {
            _context.NewJobRequests.Add(entity);
        }

        /// <summary>
        /// Stages the edited new job, and its conditions as given: the new ones added, those no
        /// longer given removed; Commit saves them.
        /// </summary>
        public void Edit(WF_NewJobRequest entity)
        {
            _context.Entry(entity).State = EntityState.Modified;
            var given = entity.NewJobRequestConditionNavigations ?? new List<WF_NewJobRequestCondition>();
            var stored = _context.NewJobRequestConditions.AsNoTracking().Where(p => p.MasterRequestCode == entity.MasterRequestCode).Select(p => p.ConditionCode).ToList();
            foreach (var condition in given)
                _context.Entry(condition).State = stored.Contains(condition.ConditionCode) ? EntityState.Unchanged : EntityState.Added;
            foreach (var conditionCode in stored.Where(p => !given.Any(g => g.ConditionCode == p)))
                _context.NewJobRequestConditions.Remove(new WF_NewJobRequestCondition { MasterRequestCode = entity.MasterRequestCode, ConditionCode = conditionCode });
        }

        /// <summary>
        /// The conditions the request meets, each with its condition and the condition's category.
        /// </summary>
        public IEnumerable<WF_NewJobRequestCondition> GetRequestCondition(int masterRequestCode)
        {
            return _context.NewJobRequestConditions.AsNoTracking()
                .Include(p => p.ConditionCodeNavigation).ThenInclude(p => p.ConditionCategoryCodeNavgation)
                .Where(p => p.MasterRequestCode == masterRequestCode)
                .ToList();
        }

        /// <summary>
        /// Every condition, with its category, except the given ones.
        /// </summary>
        public IEnumerable<Condition> GetConditionsNotInRequestCondition(List<int> conditionCodes)
        {
            return _context.Conditions.AsNoTracking()
                .Include(p => p.ConditionCategoryCodeNavgation)
                .Where(p => !conditionCodes.Contains(p.ConditionCode))
                .ToList();
        }
    }
}
