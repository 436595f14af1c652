/*
 * Maps Academic_OutComeType to dbo.AcademicOutcomeTypes, where the table spells "Outcome" and the
 * class "OutCome". OutComeTypeCode is set explicitly as the key.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_OutcomeTypeConfig : IEntityTypeConfiguration<Academic_OutComeType>
    {
        public void Configure(EntityTypeBuilder<Academic_OutComeType> builder)
        {
            builder.HasKey(e => e.OutComeTypeCode);

            builder.ToTable("AcademicOutcomeTypes", "dbo");
        }
    }
}
