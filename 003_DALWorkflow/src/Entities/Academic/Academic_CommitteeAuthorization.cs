/*
 * Entity holding only its integer CommitteeAuthorizationCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CommitteeAuthorization
    {
        public int CommitteeAuthorizationCode { get; set; }
    }
}
