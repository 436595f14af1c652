/*
 * Maps Academic_CoExtraCurricularActivity to dbo.AcademicCoExtraCurricularActivities. HasKey sets
 * CoExtraCurricularActivityCode as the primary key, which EF Core's Id convention would not find.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_CoExtraCurricularActivityConfig : IEntityTypeConfiguration<Academic_CoExtraCurricularActivity>
    {
        public void Configure(EntityTypeBuilder<Academic_CoExtraCurricularActivity> builder)
        {
            builder.HasKey(e => e.CoExtraCurricularActivityCode);

            builder.ToTable("AcademicCoExtraCurricularActivities", "dbo");
        }
    }
}
