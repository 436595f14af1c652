/*
 * Entity holding only its integer CoursesDoctorCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_CoursesDoctor
    {
        public int CoursesDoctorCode { get; set; }
    }
}
