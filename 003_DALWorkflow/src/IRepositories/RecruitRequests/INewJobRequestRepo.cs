/*
 * Declares new job request access. Loads, search and removal work on the shared master request
 * entity, while Add and Edit take WF_NewJobRequest.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewJobRequestRepo
    {
        WfMasterRequest GetById(int id);
        /// <summary>
        /// predicate defaults to null, so the search model alone is enough for a call.
        /// </summary>
        IQueryable<WfMasterRequest> GetAll(RequestSearchModel search, Expression<Func<WfMasterRequest, bool>> predicate = null);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetWithOutSigById(int id);
        void Remove(WfMasterRequest entity);
        void Add(WF_NewJobRequest entity);
        void Edit(WF_NewJobRequest entity);
        IEnumerable<WF_NewJobRequestCondition> GetRequestCondition(int masterRequestCode);
        /// <summary>
        /// Returns the conditions whose codes are not in the given list. Such a list can be built
        /// from GetRequestCondition's results.
        /// </summary>
        IEnumerable<Condition> GetConditionsNotInRequestCondition(List<int> conditionCodes);
    }
}
