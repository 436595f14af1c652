/*
 * Maps StoreTransactionRequest to dbo.StoreTransactionRequests keyed by
 * StoreTransactionRequestCode. No link to its detail rows is declared in this class.
 */
using DAL.Workflow.Entities.InventoryRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.InventoryRequests
{
    public class StoreTransactionRequestConfig : IEntityTypeConfiguration<StoreTransactionRequest>
    {
        public void Configure(EntityTypeBuilder<StoreTransactionRequest> builder)
        {
            builder.HasKey(e => e.StoreTransactionRequestCode);

            builder.ToTable("StoreTransactionRequests", "dbo");
        }
    }
}
