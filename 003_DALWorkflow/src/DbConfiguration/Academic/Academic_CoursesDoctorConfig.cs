/*
 * Maps Academic_CoursesDoctor to dbo.AcademicCoursesDoctors. HasKey declares CoursesDoctorCode as
 * the primary key, since EF Core looks only for Id-style names.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_CoursesDoctorConfig : IEntityTypeConfiguration<Academic_CoursesDoctor>
    {
        public void Configure(EntityTypeBuilder<Academic_CoursesDoctor> builder)
        {
            builder.HasKey(e => e.CoursesDoctorCode);

            builder.ToTable("AcademicCoursesDoctors", "dbo");
        }
    }
}
