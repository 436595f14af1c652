/*
 * Entity whose only member is its integer key, TargetRequestCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class TargetRequest
    {
        public int TargetRequestCode { get; set; }
    }
}
