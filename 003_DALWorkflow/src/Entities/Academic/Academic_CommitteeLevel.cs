/*
 * Entity holding only its integer CommitteeLevelCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CommitteeLevel
    {
        public int CommitteeLevelCode { get; set; }
    }
}
