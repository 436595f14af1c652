/*
 * Maps ClientCountry to dbo.ClientCountries with ClientCountryCode as key. Every other setting is
 * left to conventions.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class ClientCountryConfig : IEntityTypeConfiguration<ClientCountry>
    {
        public void Configure(EntityTypeBuilder<ClientCountry> builder)
        {
            builder.HasKey(e => e.ClientCountryCode);

            builder.ToTable("ClientCountries", "dbo");
        }
    }
}
