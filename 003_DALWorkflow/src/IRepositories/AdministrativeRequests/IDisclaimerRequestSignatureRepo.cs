/*
 * Signatures of disclaimer requests. It offers all of them as an IQueryable for further filtering,
 * those of one request as a loaded list, and a bulk insert.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IDisclaimerRequestSignatureRepo
    {
        IQueryable<DisclaimerRequestSignature> GetAllDisclaimerRequestSignatures();
        List<DisclaimerRequestSignature> GetDisclaimerRequestSignatures(int id);
        void AddRange(List<DisclaimerRequestSignature> entities);
    }
}
