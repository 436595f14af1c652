/*
 * Data access for final signatures on overtime requests, keyed by long codes. It reads signatures
 * per request or per user, as lists or deferred queries, and counts a user's items. It saves a
 * signature and reports the next one, and answers checks on done or pending signatures. It also
 * moves a signature to a delegated user and computes employees' final overtime in a chosen
 * language. The interface extends IDisposable, so holders should dispose of it.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IOverTimeRequestFinalSignatureRepo : IDisposable
    {
        List<OverTimeRequestFinalSignature> GetAll(long id);
        IQueryable<OverTimeRequestFinalSignature> GetOverTimeRequestFinalSignaturesByUser(RequestSearchModel searchModel);
        IQueryable<OverTimeRequestFinalSignature> GetOverTimeRequestFinalSignaturesByUserQueryable(RequestSearchModel searchModel);
        OverTimeRequestFinalSignature GetFinalSignatureById(long overTimeRequestFinalSignatureCode);
        long GetSignatureIdForNotificationFirstSign(long RequestId);
        void UpdateCostCenterInRequest(OverTimeRequest model, bool overtimeFinalFromTimeAttandance);
        OverTimeRequest GetById(long id);
        List<OverTimeRequestFinalSignature> GetOverTimeRequestsFinalSignatures(long id);
        int GetCountByUser(int userId);
        /// <summary>
        /// Returns an int and hands back the next signature's code through nextSignId;
        /// overTimeRequestFinalSignatureCodes is optional and defaults to null.
        /// </summary>
        int SaveOverTimeFinalSignatures(OverTimeRequestFinalSignature entity, out long nextSignId, List<long> overTimeRequestFinalSignatureCodes = null);
        bool CheckHaveAnySignatureDone(long overTimeRequestId);
        long GetSignatureCodeDone(long overTimeRequestId);
        bool CheckHavePendingRequestByTrackId(int trackId);
        int GetSignatureStepNumber(long signatureCode);
        /// <summary>
        /// Takes the old user code and the delegated user code, plus who made the change and when,
        /// alongside the signature.
        /// </summary>
        void SaveFinalApprovalOvertimeRequestSignatures(OverTimeRequestFinalSignature model, int delegatedUserCode, int changedBy, DateTime changeDate, int oldUserCode);
        void UpdateFinalApprovalOvertimeRequestSignaturesForNotActiveEmps(OverTimeRequestFinalSignature model);
        List<OverTimeRequestCalculateEmpOvertimeModel> CalculateEmployeesOvertimeFinal(RequestSearchModel searchModel, Languages language);
    }
}
