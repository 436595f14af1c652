/*
 * Entity whose only member is its integer key, TaskForceRequestCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class TaskForceRequest
    {
        public int TaskForceRequestCode { get; set; }
    }
}
