/*
 * Entity Framework Core configuration that makes DisclaimerConditionCode the primary key of
 * DisclaimerCondition and maps the entity to the dbo.DisclaimerConditions table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.Entities.BasicData
{
    public class DisclaimerConditionConfig : IEntityTypeConfiguration<DisclaimerCondition>
    {
        public void Configure(EntityTypeBuilder<DisclaimerCondition> builder)
        {
            builder.HasKey(e => e.DisclaimerConditionCode);

            builder.ToTable("DisclaimerConditions", "dbo");
        }
    }
}
