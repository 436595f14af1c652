/*
 * Maps StoreTransactionRequestsDetails to the table of the same name. Note that the type name is
 * plural while the key property, StoreTransactionRequestsDetailCode, is singular; both must be
 * written as they stand.
 */
using DAL.Workflow.Entities.InventoryRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.InventoryRequests
{
    public class StoreTransactionRequestsDetailsConfig : IEntityTypeConfiguration<StoreTransactionRequestsDetails>
    {
        public void Configure(EntityTypeBuilder<StoreTransactionRequestsDetails> builder)
        {
            builder.HasKey(e => e.StoreTransactionRequestsDetailCode);

            builder.ToTable("StoreTransactionRequestsDetails", "dbo");
        }
    }
}
