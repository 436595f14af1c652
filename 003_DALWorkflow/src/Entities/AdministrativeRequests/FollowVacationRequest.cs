/*
 * Entity holding only its integer FollowVacationRequestCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class FollowVacationRequest
    {
        public int FollowVacationRequestCode { get; set; }
    }
}
