/*
 * Maps Academic_Course to dbo.AcademicCourses, keyed on CourseCode. Without HasKey, EF Core's Id
 * convention would find no primary key.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_CourseConfig : IEntityTypeConfiguration<Academic_Course>
    {
        public void Configure(EntityTypeBuilder<Academic_Course> builder)
        {
            builder.HasKey(e => e.CourseCode);

            builder.ToTable("AcademicCourses", "dbo");
        }
    }
}
