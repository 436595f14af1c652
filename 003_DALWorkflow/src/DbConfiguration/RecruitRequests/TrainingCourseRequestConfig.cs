/*
 * Maps TrainingCourseRequest to dbo.TrainingCourseRequests, keyed by TrainingCourseRequestCode. As
 * set up in WfMasterRequestConfig, one master request can own several of these rows.
 */
using DAL.Workflow.Entities.TrainingCoursesRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class TrainingCourseRequestConfig : IEntityTypeConfiguration<TrainingCourseRequest>
    {
        public void Configure(EntityTypeBuilder<TrainingCourseRequest> builder)
        {
            builder.HasKey(e => e.TrainingCourseRequestCode);

            builder.ToTable("TrainingCourseRequests", "dbo");
            // CourseCode points at one Course, loaded through CourseNavigation; Course has no
            // back-collection.
            builder.HasOne(e => e.CourseNavigation).WithMany().HasForeignKey(e => e.CourseCode);
        }
    }
}
