/*
 * Maps Academic_StructInstCapBuildExpansion to dbo.AcademicStructInstCapBuildExpansions.
 * StructInstCapBuildExpansionCode is declared as the primary key because its name does not follow
 * the Id key convention.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_StructInstCapBuildExpansionConfig : IEntityTypeConfiguration<Academic_StructInstCapBuildExpansion>
    {
        public void Configure(EntityTypeBuilder<Academic_StructInstCapBuildExpansion> builder)
        {
            builder.HasKey(e => e.StructInstCapBuildExpansionCode);

            builder.ToTable("AcademicStructInstCapBuildExpansions", "dbo");
        }
    }
}
