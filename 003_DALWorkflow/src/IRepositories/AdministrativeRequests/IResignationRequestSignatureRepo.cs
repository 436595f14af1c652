/*
 * Lists the signatures of one resignation request and gives the signature id used for the
 * first-sign notification.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IResignationRequestSignatureRepo
    {
        List<ResignationRequestSignature> GetResignationRequestsSignatures(int id);
        int GetSignatureIdForNotificationFirstSign(int id);
    }
}
