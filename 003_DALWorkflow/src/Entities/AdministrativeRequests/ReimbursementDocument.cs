/*
 * Entity whose only member is its integer key, ReimbursementDocumentCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ReimbursementDocument
    {
        public int ReimbursementDocumentCode { get; set; }
    }
}
