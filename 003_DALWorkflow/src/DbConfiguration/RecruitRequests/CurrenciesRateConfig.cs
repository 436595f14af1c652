/*
 * Maps CurrenciesRate, a financial-requests entity, to dbo.CurrenciesRates with CurrenciesRateCode
 * as its primary key, so each rate row is addressed on its own.
 */
using DAL.Workflow.Entities.FinancialRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class CurrenciesRateConfig : IEntityTypeConfiguration<CurrenciesRate>
    {
        public void Configure(EntityTypeBuilder<CurrenciesRate> builder)
        {
            builder.HasKey(e => e.CurrenciesRateCode);

            builder.ToTable("CurrenciesRates", "dbo");
        }
    }
}
