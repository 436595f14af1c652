/*
 * Maps MonthlyEffectsHistory to dbo.MonthlyEffectsHistories, keyed by its own
 * MonthlyEffectsHistoryCode rather than the shared MasterRequestCode that MonthlyEffectsRequest
 * uses as its key.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.FinancialRequests
{
    public class MonthlyEffectsHistoryConfig : IEntityTypeConfiguration<MonthlyEffectsHistory>
    {
        public void Configure(EntityTypeBuilder<MonthlyEffectsHistory> builder)
        {
            builder.HasKey(e => e.MonthlyEffectsHistoryCode);

            builder.ToTable("MonthlyEffectsHistories", "dbo");
        }
    }
}
