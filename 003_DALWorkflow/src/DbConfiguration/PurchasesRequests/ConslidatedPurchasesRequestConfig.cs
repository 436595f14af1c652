/*
 * Stores ConslidatedPurchasesRequest rows in dbo.ConslidatedPurchasesRequests, with
 * ConslidatedPurchasesRequestCode as the primary key that Entity Framework Core uses to identify
 * each row; this class sets no relationships.
 */
using DAL.Workflow.Entities.PurchasesRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.PurchasesRequests
{
    public class ConslidatedPurchasesRequestConfig : IEntityTypeConfiguration<ConslidatedPurchasesRequest>
    {
        public void Configure(EntityTypeBuilder<ConslidatedPurchasesRequest> builder)
        {
            builder.HasKey(e => e.ConslidatedPurchasesRequestCode);

            builder.ToTable("ConslidatedPurchasesRequests", "dbo");
        }
    }
}
