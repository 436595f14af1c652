/*
 * Maps the DisclaimerSignatureCondition entity to the dbo.DisclaimerSignatureConditions table for
 * Entity Framework Core, using DisclaimerSignatureConditionCode as its single-column primary key.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class DisclaimerSignatureConditionConfig : IEntityTypeConfiguration<DisclaimerSignatureCondition>
    {
        public void Configure(EntityTypeBuilder<DisclaimerSignatureCondition> builder)
        {
            builder.HasKey(e => e.DisclaimerSignatureConditionCode);

            builder.ToTable("DisclaimerSignatureConditions", "dbo");
        }
    }
}
