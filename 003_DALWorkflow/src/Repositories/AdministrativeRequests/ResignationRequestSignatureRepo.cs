using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// The signatures of resignation requests (WF_ResignationRequestSignature).
    /// </summary>
    public class ResignationRequestSignatureRepo : IResignationRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public ResignationRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The request's signatures in step order, with their users.
        /// </summary>
        public List<ResignationRequestSignature> GetResignationRequestsSignatures(int id)
        {
            return _context.ResignationRequestSignatures.AsNoTracking().Include(p => p.SecurityUserNavigation)
                .Where(p => p.ResignationRequestCode == id).OrderBy(p => p.StepNumber).ToList();
        }

        /// <summary>
        /// The signature whose turn comes first (the lowest step still waiting); 0 when none.
        /// </summary>
        public int GetSignatureIdForNotificationFirstSign(int id)
        {
            return _context.ResignationRequestSignatures.AsNoTracking()
                .Where(p => p.ResignationRequestCode == id && p.Turn == 0)
                .OrderBy(p => p.StepNumber).Select(p => p.ResignationRequestSignatureCode).FirstOrDefault();
        }
    }
}
