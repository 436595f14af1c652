/*
 * Maps Academic_CoExtraCurricularActivitiesOutComeType to
 * dbo.AcademicCoExtraCurricularActivitiesOutcomeTypes. The table name spells "Outcome" where the
 * class spells "OutCome", so ToTable fixes the exact name, and HasKey sets
 * CoExtraCurricularActivitiesOutComeTypeCode as the key.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_CoExtraCurricularActivitiesOutcomeTypeConfig : IEntityTypeConfiguration<Academic_CoExtraCurricularActivitiesOutComeType>
    {
        public void Configure(EntityTypeBuilder<Academic_CoExtraCurricularActivitiesOutComeType> builder)
        {
            builder.HasKey(e => e.CoExtraCurricularActivitiesOutComeTypeCode);

            builder.ToTable("AcademicCoExtraCurricularActivitiesOutcomeTypes", "dbo");
        }
    }
}
