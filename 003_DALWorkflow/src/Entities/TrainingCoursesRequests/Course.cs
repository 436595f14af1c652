namespace DAL.Workflow.Entities.TrainingCoursesRequests
{
    public class Course
    {
        public int CourseCode { get; set; }
    }
}
