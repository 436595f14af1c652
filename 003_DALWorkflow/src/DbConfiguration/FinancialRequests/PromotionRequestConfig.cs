/*
 * Maps PromotionRequest to dbo.WF_PromotionRequest, keyed by PromotionRequestCode instead of a
 * MasterRequestCode. Because ValueGeneratedNever is not called, conventions decide key generation.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class PromotionRequestConfig : IEntityTypeConfiguration<PromotionRequest>
    {
        public void Configure(EntityTypeBuilder<PromotionRequest> builder)
        {
            builder.HasKey(e => e.PromotionRequestCode);

            builder.ToTable("WF_PromotionRequest", "dbo");
        }
    }
}
