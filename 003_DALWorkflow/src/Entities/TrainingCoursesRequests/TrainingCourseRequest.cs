namespace DAL.Workflow.Entities.TrainingCoursesRequests
{
    public class TrainingCourseRequest
    {
        public int TrainingCourseRequestCode { get; set; }
    }
}
