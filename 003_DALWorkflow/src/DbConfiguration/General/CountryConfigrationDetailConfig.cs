/*
 * Maps CountryConfigrationDetail to dbo.CountryConfigrationDetails with
 * CountryConfigrationDetailCode as key. No link to its parent configuration is declared here.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class CountryConfigrationDetailConfig : IEntityTypeConfiguration<CountryConfigrationDetail>
    {
        public void Configure(EntityTypeBuilder<CountryConfigrationDetail> builder)
        {
            builder.HasKey(e => e.CountryConfigrationDetailCode);

            builder.ToTable("CountryConfigrationDetails", "dbo");
        }
    }
}
