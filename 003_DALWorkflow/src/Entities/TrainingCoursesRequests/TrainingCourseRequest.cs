/*
 * Links a master request to a course; WfMasterRequest holds a collection of these, so one request
 * can name several courses.
 */
namespace DAL.Workflow.Entities.TrainingCoursesRequests
{
    public class TrainingCourseRequest
    {
        public int TrainingCourseRequestCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int CourseCode { get; set; }
        public Course CourseNavigation { get; set; }
    }
}
