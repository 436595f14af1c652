/*
 * Entity holding only its integer CourseCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Course
    {
        public int CourseCode { get; set; }
    }
}
