/*
 * Entity holding only its integer ScopusCategoryCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ScopusCategory
    {
        public int ScopusCategoryCode { get; set; }
    }
}
