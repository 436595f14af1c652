using DAL.Workflow.Entities;
using System.Collections.Generic;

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
    }
}
