/*
 * Entity holding only its integer CommitteeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Committee
    {
        public int CommitteeCode { get; set; }
    }
}
