/*
 * Declares one detail load by int id, returning the shared master request entity.
 */
using DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories.TrainingCoursesRequests
{
    public interface ITrainingCourseRequestRepo
    {
        WfMasterRequest GetDetails(int id);
    }
}
