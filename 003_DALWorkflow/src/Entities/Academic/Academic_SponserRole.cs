/*
 * Entity holding only its integer SponserRoleCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_SponserRole
    {
        public int SponserRoleCode { get; set; }
    }
}
