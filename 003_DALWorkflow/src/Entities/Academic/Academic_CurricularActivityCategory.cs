/*
 * Entity holding only its integer CurricularActivityCategoryCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CurricularActivityCategory
    {
        public int CurricularActivityCategoryCode { get; set; }
    }
}
