/*
 * Maps PromotionRequestDetail to dbo.WF_PromotionRequestDetail with PromotionRequestDetailCode as
 * key. Its link to a promotion request, if any, is not configured in this class.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class PromotionRequestDetailConfig : IEntityTypeConfiguration<PromotionRequestDetail>
    {
        public void Configure(EntityTypeBuilder<PromotionRequestDetail> builder)
        {
            builder.HasKey(e => e.PromotionRequestDetailCode);

            builder.ToTable("WF_PromotionRequestDetail", "dbo");
        }
    }
}
