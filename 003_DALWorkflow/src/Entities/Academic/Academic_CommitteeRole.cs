/*
 * Entity holding only its integer CommitteeRoleCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CommitteeRole
    {
        public int CommitteeRoleCode { get; set; }
    }
}
