/*
 * Award requests are read as their WfMasterRequest rows, paged by RequestSearchModel, and
 * GetRequestsByType narrows the list to one award type. Add and Edit take the Academic_Award
 * detail, while Remove takes the master request.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;

namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicAwardRepo
    {
        PagingResult<WfMasterRequest> GetAll(RequestSearchModel search);
        PagingResult<WfMasterRequest> GetRequestsByType(RequestSearchModel search, int awardType);
        WfMasterRequest GetWithOutSigById(int id);
        WfMasterRequest GetDetails(int id);
        WfMasterRequest GetById(int id);
        void Add(Academic_Award entity);
        void Edit(Academic_Award entity);
        void Remove(WfMasterRequest entity);
    }
}
