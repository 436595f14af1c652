/*
 * Every method here takes or returns WfMasterRequest, Add and Edit included, whereas several
 * sibling repositories add the detail entity. GetAll returns a deferred query built from
 * RequestSearchModel.
 */
using DAL.Workflow.Entities;
using DAL.Workflow.Models;
using System.Linq;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IHealthCertificateRequestRepo
    {
        WfMasterRequest GetDetails(int id);
        IQueryable<WfMasterRequest> GetAll(RequestSearchModel search);
        WfMasterRequest GetById(int id);
        WfMasterRequest GetWithOutSigById(int id);
        void Add(WfMasterRequest entity);
        void Edit(WfMasterRequest entity);
        void Remove(WfMasterRequest entity);
    }
}
