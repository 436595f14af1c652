/*
 * Entity holding only its integer SemesterCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Semester
    {
        public int SemesterCode { get; set; }
    }
}
