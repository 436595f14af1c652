/*
 * Declares casual request data access: staged writes, search queries refined by ApplayQuickSearch,
 * loads by int code, signature rows, cancellation markers and a pending check by track. It extends
 * IDisposable.
 */
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface ICasualRequestRepo : IDisposable
    {
        void Add(WF_CasualRequest entity);
        IQueryable<WF_CasualRequest> GetAll(RequestSearchModel search);
        /// <summary>
        /// Composes further filters onto an existing query. The result stays deferred until it is
        /// enumerated.
        /// </summary>
        IQueryable<WF_CasualRequest> ApplayQuickSearch(RequestSearchModel search, IQueryable<WF_CasualRequest> lstRequests);
        WF_CasualRequest GetById(int id);
        WF_CasualRequest GetDetails(int casualRequestCode);
        WF_CasualRequest GetWithOutSigById(int casualRequestCode);
        void SetBaseRequestCanceled(int casualRequestCode);
        void Edit(WF_CasualRequest entity);
        void Remove(WF_CasualRequest entity);
        bool TrackCanceledExist(int requestCode);
        void SaveRequestSignatures(WF_CasualRequest entity);
        List<WF_CasualRequestSignature> GetCasualRequestSignature(int id);
        bool CheckHavePendingRequestByTrackId(int trackId);
    }
}
