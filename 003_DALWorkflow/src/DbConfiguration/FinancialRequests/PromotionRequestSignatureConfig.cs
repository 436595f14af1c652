/*
 * Maps PromotionRequestSignature to dbo.PromotionRequestSignatures, keyed by
 * PromotionRequestSignatureCode. Unlike the WF_-prefixed promotion tables, this table name carries
 * no prefix, so the name must be kept exactly as written.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class PromotionRequestSignatureConfig : IEntityTypeConfiguration<PromotionRequestSignature>
    {
        public void Configure(EntityTypeBuilder<PromotionRequestSignature> builder)
        {
            builder.HasKey(e => e.PromotionRequestSignatureCode);

            builder.ToTable("PromotionRequestSignatures", "dbo");
        }
    }
}
