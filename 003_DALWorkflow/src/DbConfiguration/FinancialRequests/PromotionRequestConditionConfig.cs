/*
 * Maps PromotionRequestCondition to dbo.PromotionRequestConditions with
 * PromotionRequestConditionCode as primary key. No relationships or column settings are declared,
 * so EF Core conventions supply the rest.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class PromotionRequestConditionConfig : IEntityTypeConfiguration<PromotionRequestCondition>
    {
        public void Configure(EntityTypeBuilder<PromotionRequestCondition> builder)
        {
            builder.HasKey(e => e.PromotionRequestConditionCode);

            builder.ToTable("PromotionRequestConditions", "dbo");
        }
    }
}
