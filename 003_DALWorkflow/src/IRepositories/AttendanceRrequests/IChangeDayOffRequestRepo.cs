/*
 * Declares data access for change-day-off requests. It covers staged writes, search queries, loads
 * by id as an entity or as a query, cancellation markers, and checks for an existing change on a
 * date or a pending request on a track.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRrequests
{
    public interface IChangeDayOffRequestRepo
    {
        void Add(Wf_ChangeDayoffRequest entity);
        void Edit(Wf_ChangeDayoffRequest entity);
        /// <summary>
        /// GetAll and GetAllQueryable take the same search model and both return IQueryable, so
        /// either result can still be narrowed, for example by ApplayQuickSearch, before it runs.
        /// </summary>
        IQueryable<Wf_ChangeDayoffRequest> GetAll(RequestSearchModel search);
        IQueryable<Wf_ChangeDayoffRequest> GetAllQueryable(RequestSearchModel search);
        IQueryable<Wf_ChangeDayoffRequest> ApplayQuickSearch(RequestSearchModel search, IQueryable<Wf_ChangeDayoffRequest> lstRequests);
        /// <summary>
        /// Takes no filter, so the returned query covers the whole set until a caller adds
        /// conditions.
        /// </summary>
        IQueryable<Wf_ChangeDayoffRequest> GetAsQueryable();
        Wf_ChangeDayoffRequest GetById(long id);
        /// <summary>
        /// Returns a query for one id instead of the entity, so a caller can add operators before
        /// it runs.
        /// </summary>
        IQueryable<Wf_ChangeDayoffRequest> GetByIdAsQueryable(long id);
        Wf_ChangeDayoffRequest GetDetails(long id);
        List<Wf_ChangeDayoffRequest> GetEmployeeChangeDayOffRequests(int employeeId);
        Wf_ChangeDayoffRequest GetWithOutSigById(long id);
        void Remove(Wf_ChangeDayoffRequest entity);
        void SaveRequestSignatures(Wf_ChangeDayoffRequest entity);
        void SetBaseRequestCanceled(long requestCode);
        bool TrackCanceledExist(long requestCode);
        /// <summary>
        /// Checks one employee against one request date and returns bool.
        /// </summary>
        bool CheckEmployeeChangeDayOff(int employeeId, DateTime requestDate);
        bool CheckHavePendingRequestByTrackId(int trackId);
    }
}
