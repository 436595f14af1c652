/*
 * Entity whose only member is its integer key, TaskForceDirectionCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class TaskForceDirection
    {
        public int TaskForceDirectionCode { get; set; }
    }
}
