/*
 * Entity holding only its integer CommitteeTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CommitteeType
    {
        public int CommitteeTypeCode { get; set; }
    }
}
