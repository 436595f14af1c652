using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class MonthlyEffectsRequestConfig : IEntityTypeConfiguration<MonthlyEffectsRequest>
    {
        public void Configure(EntityTypeBuilder<MonthlyEffectsRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("WF_MonthlyEffectsRequest", "dbo");
        }
    }
}
