using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities;
using DAL.Workflow.IRepositories.TrainingCoursesRequests;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories.TrainingCoursesRequests
{
    /// <summary>
    /// Repository for training course requests; each WfMasterRequest carries its TrainingCourseRequest rows, each naming a course; the parent request is loaded with the same detail, and the request
    /// type with the request.
    /// </summary>
    public class TrainingCourseRequestRepo : MasterRequestRepo, ITrainingCourseRequestRepo
    {
        public TrainingCourseRequestRepo(WorkflowContext context) : base(context)
        {
        }

        public new WfMasterRequest GetDetails(int id)
        {
            return base.GetDetails(id)
                .Include(p => p.RequestTypeCodeNavigation)
                .Include(p => p.TrainingCourseRequestNavigation)
                    .ThenInclude(p => p.CourseNavigation)
                .Include(p => p.ParentRequestNavigation)
                    .ThenInclude(p => p.TrainingCourseRequestNavigation)
                    .ThenInclude(p => p.CourseNavigation)
                .FirstOrDefault();
        }
    }
}
