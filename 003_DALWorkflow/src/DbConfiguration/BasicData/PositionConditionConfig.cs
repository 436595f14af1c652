/*
 * Maps PositionCondition to dbo.PositionConditions keyed by PositionConditionCode, and ties each
 * row to one condition through the ConditionCode foreign key, reached via the
 * ConditionCodeNavgation property as spelled.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class PositionConditionConfig : IEntityTypeConfiguration<PositionCondition>
    {
        public void Configure(EntityTypeBuilder<PositionCondition> builder)
        {
            builder.HasKey(e => e.PositionConditionCode);

            builder.ToTable("PositionConditions", "dbo");
            builder.HasOne(e => e.ConditionCodeNavgation).WithMany().HasForeignKey(e => e.ConditionCode);
        }
    }
}
