/*
 * Entity whose only member is its integer key, ReimbursementRequestCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ReimbursementRequest
    {
        public int ReimbursementRequestCode { get; set; }
    }
}
