/*
 * Resignation requests are handled as ResignationRequest entities, not as their master rows. It
 * covers search as a deferred query, loads by id, add, edit, remove and saving signatures. Other
 * calls read signature files, check for a cancelled track and mark the base request cancelled. The
 * duplicate and pending checks return an int, while the current-month check returns bool.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IResignationRequestRepo
    {
        IQueryable<ResignationRequest> GetAll(RequestSearchModel model);
        bool TrackCanceledExist(int id);
        ResignationRequest GetDetails(int id);
        List<RequestSignaturesFile> GetSignaturesFile(int id);
        ResignationRequest GetById(int id);
        ResignationRequest GetWithOutSigById(int id);
        void Add(ResignationRequest entity);
        void Edit(ResignationRequest entity);
        void Remove(ResignationRequest entity);
        void SaveRequestSignatures(ResignationRequest entity);
        void SetBaseRequestCanceled(int id);
        int CheckDuplicateResignationRequest(ResignationRequest entity);
        int CheckHavePendeningReqest(ResignationRequest entity);
        bool CheckLastRequestInCurrentMonth(ResignationRequest entity);
    }
}
