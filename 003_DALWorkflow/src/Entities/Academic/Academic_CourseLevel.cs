/*
 * Entity holding only its integer CourseLevelCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CourseLevel
    {
        public int CourseLevelCode { get; set; }
    }
}
