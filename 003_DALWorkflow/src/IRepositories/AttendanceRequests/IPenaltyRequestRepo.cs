/*
 * Declares data access for penalty requests. It covers staged adds, edits and removals, search
 * queries that callers can keep composing, loads of one request by id or cancel number,
 * cancellation bookkeeping, attached files and a per-employee history. It extends IDisposable, so
 * whoever holds an instance should dispose it when finished.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IPenaltyRequestRepo : IDisposable
    {
        void Add(PenaltyRequest entity);
        /// <summary>
        /// Returns a nullable int, so a caller must handle a request and start date for which no
        /// value is produced.
        /// </summary>
        int? SetPenaltyRepeat(PenaltyRequest penaltyRequest, DateTime fromDate);
        void Edit(PenaltyRequest entity);
        IQueryable<PenaltyRequest> GetAll();
        IQueryable<PenaltyRequest> GetAll(RequestSearchModel search);
        /// <summary>
        /// Takes a query already built, for example the result of GetAll(search), and returns
        /// another IQueryable. Nothing runs against the store until the result is enumerated.
        /// </summary>
        IQueryable<PenaltyRequest> ApplayQuickSearch(RequestSearchModel search, IQueryable<PenaltyRequest> lstRequests);
        PenaltyRequest GetById(long id);
        IQueryable<PenaltyRequest> GetByIdAsQueryable(long id);
        PenaltyRequest GetByCancelNumber(int CancelRequestNumber);
        PenaltyRequest GetDetails(long id);
        List<PenaltyRequest> GetEmployeePenaltyRequests(int employeeId);
        PenaltyRequest GetWithOutSigById(long id);
        void Remove(PenaltyRequest entity);
        void SaveRequestSignatures(PenaltyRequest entity);
        void SetBaseRequestCanceled(long PenaltyRequestCode);
        bool TrackCanceledExist(long requestCode);
        bool CheckHavePendingRequestByTrackId(int trackId);
        void AddRequestsFiles(List<RequestsFile> requestsFiles);
        /// <summary>
        /// period and year are both nullable, so a caller may pass no value for either.
        /// </summary>
        List<EmployeePenaltyHistoryModel> GetEmployeePenaltyHistory(int employeeCode, byte? period, Int16? year);
    }
}
