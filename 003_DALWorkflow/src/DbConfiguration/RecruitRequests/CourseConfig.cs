/*
 * Maps Course, from the training-course entities, to dbo.Courses with CourseCode as primary key.
 * TrainingCourseRequestConfig references it through CourseCode.
 */
using DAL.Workflow.Entities.TrainingCoursesRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class CourseConfig : IEntityTypeConfiguration<Course>
    {
        public void Configure(EntityTypeBuilder<Course> builder)
        {
            builder.HasKey(e => e.CourseCode);

            builder.ToTable("Courses", "dbo");
        }
    }
}
