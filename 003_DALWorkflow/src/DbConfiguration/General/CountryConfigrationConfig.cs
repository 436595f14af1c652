/*
 * Maps CountryConfigration to dbo.CountryConfigrations keyed by CountryConfigrationCode. The
 * spelling must match the entity and table names as they stand.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class CountryConfigrationConfig : IEntityTypeConfiguration<CountryConfigration>
    {
        public void Configure(EntityTypeBuilder<CountryConfigration> builder)
        {
            builder.HasKey(e => e.CountryConfigrationCode);

            builder.ToTable("CountryConfigrations", "dbo");
        }
    }
}
