/*
 * Both methods only stage changes on the shared WorkflowContext; calling RemoveRange and then
 * AddRange before one save swaps a request's rows.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.IRepositories.AdministrativeRequests;
using System.Collections.Generic;
using System.Linq;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    /// <summary>
    /// Who replaces a leaving employee in the organization structure
    /// (WF_ReplacementOrganizationStructures), by request code and request type.
    /// </summary>
    public class ReplacementOrganizationStructureRepo : IReplacementOrganizationStructureRepo
    {
        private readonly WorkflowContext _context;

        public ReplacementOrganizationStructureRepo(WorkflowContext context)
        {
            _context = context;
        }

        public void RemoveRange(int requestCode, int requestTypeCode)
        {
            // A row is removed only when both codes match. The Where query runs when RemoveRange
            // enumerates it, loading the rows to mark them Deleted, and no match stages nothing.
            _context.ReplacementOrganizationStructures.RemoveRange(_context.ReplacementOrganizationStructures.Where(p => p.RequestCode == requestCode && p.RequestTypeCode == requestTypeCode));
        }

        public void AddRange(List<ReplacementOrganizationStructure> entities)
        {
            _context.ReplacementOrganizationStructures.AddRange(entities);
        }
    }
}
