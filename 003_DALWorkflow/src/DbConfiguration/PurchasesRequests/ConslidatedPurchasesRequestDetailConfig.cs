/*
 * Maps each ConslidatedPurchasesRequestDetail to a row of dbo.ConslidatedPurchasesRequestDetails,
 * with ConslidatedPurchasesRequestDetailCode as primary key. This class declares no relationships,
 * so any links to other tables come from conventions or from other configuration.
 */
using DAL.Workflow.Entities.PurchasesRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.PurchasesRequests
{
    public class ConslidatedPurchasesRequestDetailConfig : IEntityTypeConfiguration<ConslidatedPurchasesRequestDetail>
    {
        public void Configure(EntityTypeBuilder<ConslidatedPurchasesRequestDetail> builder)
        {
            builder.HasKey(e => e.ConslidatedPurchasesRequestDetailCode);

            builder.ToTable("ConslidatedPurchasesRequestDetails", "dbo");
        }
    }
}
