/*
 * Maps Academic_GraduationProject to dbo.AcademicGraduationProjects. HasKey sets
 * GraduationProjectCode as the primary key, which EF Core's naming convention would not discover.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_GraduationProjectConfig : IEntityTypeConfiguration<Academic_GraduationProject>
    {
        public void Configure(EntityTypeBuilder<Academic_GraduationProject> builder)
        {
            builder.HasKey(e => e.GraduationProjectCode);

            builder.ToTable("AcademicGraduationProjects", "dbo");
        }
    }
}
