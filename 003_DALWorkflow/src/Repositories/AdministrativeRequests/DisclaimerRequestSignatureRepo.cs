using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// The signatures of disclaimer requests (DisclaimerRequestSignatures), by the code of the
    /// request the disclaimer is for.
    /// </summary>
    public class DisclaimerRequestSignatureRepo : IDisclaimerRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public DisclaimerRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Every disclaimer signature in step order, with its user and the user's employee.
        /// </summary>
        public IQueryable<DisclaimerRequestSignature> GetAllDisclaimerRequestSignatures()
        {
            return _context.DisclaimerRequestSignatures.AsNoTracking()
                .Include(p => p.SecurityUserNavigation).ThenInclude(p => p.EmployeeCodeNavigation)
                .OrderBy(p => p.StepNumber);
        }

        public List<DisclaimerRequestSignature> GetDisclaimerRequestSignatures(int id)
        {
            return GetAllDisclaimerRequestSignatures().Where(p => p.RequestCode == id).ToList();
        }

        public void AddRange(List<DisclaimerRequestSignature> entities)
        {
            _context.DisclaimerRequestSignatures.AddRange(entities);
        }
    }
}
