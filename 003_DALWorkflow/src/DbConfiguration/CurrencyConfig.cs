/*
 * Maps the Currency entity to the dbo.Currencies table for Entity Framework Core, using
 * CurrencyCode as its single-column primary key.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class CurrencyConfig : IEntityTypeConfiguration<Currency>
    {
        public void Configure(EntityTypeBuilder<Currency> builder)
        {
            builder.HasKey(e => e.CurrencyCode);

            builder.ToTable("Currencies", "dbo");
        }
    }
}
