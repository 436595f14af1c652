/*
 * Entity holding only its integer CommitteeCategoryCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CommitteeCategory
    {
        public int CommitteeCategoryCode { get; set; }
    }
}
