/*
 * Maps Condition to dbo.Conditions, keyed by ConditionCode, and ties each condition to a category
 * through ConditioncategoryCode; the category keeps no collection of conditions.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class ConditionConfig : IEntityTypeConfiguration<Condition>
    {
        public void Configure(EntityTypeBuilder<Condition> builder)
        {
            builder.HasKey(e => e.ConditionCode);

            builder.ToTable("Conditions", "dbo");
            builder.HasOne(e => e.ConditionCategoryCodeNavgation).WithMany().HasForeignKey(e => e.ConditioncategoryCode);
        }
    }
}
