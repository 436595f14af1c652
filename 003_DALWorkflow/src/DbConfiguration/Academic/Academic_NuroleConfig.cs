/*
 * Maps Academic_NURole to dbo.AcademicNuroles, whose casing differs from the class name. The key
 * is NURoleCode, set explicitly.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_NuroleConfig : IEntityTypeConfiguration<Academic_NURole>
    {
        public void Configure(EntityTypeBuilder<Academic_NURole> builder)
        {
            builder.HasKey(e => e.NURoleCode);

            builder.ToTable("AcademicNuroles", "dbo");
        }
    }
}
