/*
 * Maps the Country entity to the dbo.Countries table for Entity Framework Core, using CountryCode
 * as its single-column primary key.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class CountryConfig : IEntityTypeConfiguration<Country>
    {
        public void Configure(EntityTypeBuilder<Country> builder)
        {
            builder.HasKey(e => e.CountryCode);

            builder.ToTable("Countries", "dbo");
        }
    }
}
