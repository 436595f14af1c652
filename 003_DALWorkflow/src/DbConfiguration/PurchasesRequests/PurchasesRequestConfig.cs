/*
 * Maps PurchasesRequest to dbo.PurchasesRequests with PurchasesRequestCode as primary key, so
 * Entity Framework Core tracks and saves each request by that code alone.
 */
using DAL.Workflow.Entities.PurchasesRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.PurchasesRequests
{
    public class PurchasesRequestConfig : IEntityTypeConfiguration<PurchasesRequest>
    {
        public void Configure(EntityTypeBuilder<PurchasesRequest> builder)
        {
            builder.HasKey(e => e.PurchasesRequestCode);

            builder.ToTable("PurchasesRequests", "dbo");
        }
    }
}
