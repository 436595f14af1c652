using DAL.Workflow.Entities;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories
{
    public interface IMasterRequestRepo
    {
        void SaveRequestSignatures(WfMasterRequest entity);
        IEnumerable<WfMasterRequestsCondition> GetMasterRequestsCondition(int masterRequestCode);
        IEnumerable<MasterRequestsSignatureFile> GetMasterRequestsSignatureFiles(int masterRequestCode);
        int GetSignatureStepNumber(int masterRequestSignatureCode);
        IEnumerable<WfMasterRequestsSignature> GetMasterRequestsSignatures(int masterRequestCode);
        int GetSignatureIdForNotificationFirstSign(int masterRequestCode);
        bool TrackCanceledExist(int masterRequestCode);
        void Add(WfMasterRequest entity);
        void Remove(WfMasterRequest entity);
        IQueryable<WfMasterRequest> GetMasterRequestWithOutSigById(int id);
    }
}
