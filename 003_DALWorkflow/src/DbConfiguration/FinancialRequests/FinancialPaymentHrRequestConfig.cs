using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class FinancialPaymentHrRequestConfig : IEntityTypeConfiguration<FinancialPaymentHrRequest>
    {
        public void Configure(EntityTypeBuilder<FinancialPaymentHrRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("FinancialPaymentHrRequests", "dbo");
        }
    }
}
