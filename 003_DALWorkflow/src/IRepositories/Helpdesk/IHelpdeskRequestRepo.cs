/*
 * Declares helpdesk access over the shared master request entity: loads, staged writes, a search
 * query and two overloads that update work item data.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DAL.Workflow.IRepositories.Helpdesk
{
    public interface IHelpdeskRequestRepo
    {
        WfMasterRequest GetDetails(int id);
        /// <summary>
        /// This overload takes a work item id and url. The other takes a customer comment and a
        /// nullable action date.
        /// </summary>
        void UpdateWorkItemData(int masterRequestCode, int workItemId, int helpdeskStatusCode, string workItemUrl);
        /// <summary>
        /// predicate defaults to null, so a call may pass only the search model. Because it is an
        /// Expression, the condition can become part of the query.
        /// </summary>
        IQueryable<WfMasterRequest> GetAll(RequestSearchModel search, Expression<Func<WfMasterRequest, bool>> predicate = null);
        void UpdateWorkItemData(int masterRequestCode, int helpdeskStatusCode, string customerComment, DateTime? actionDate);
        WfMasterRequest GetById(int id);
        WfMasterRequest GetWithOutSigById(int id);
        void Add(WfMasterRequest entity);
        void Edit(WfMasterRequest entity);
        void Remove(WfMasterRequest entity);
    }
}
