/*
 * Entity whose only member is its integer key, ScholarshipRequestCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ScholarshipRequest
    {
        public int ScholarshipRequestCode { get; set; }
    }
}
