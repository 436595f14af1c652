/*
 * Entity holding only its integer FollowResignationRequestCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class FollowResignationRequest
    {
        public int FollowResignationRequestCode { get; set; }
    }
}
