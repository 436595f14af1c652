/*
 * Maps Academic_Award to dbo.AcademicAwards, keyed on AwardCode. It links each award to four
 * lookups: award type, agency type, agency nature and currency.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_AwardConfig : IEntityTypeConfiguration<Academic_Award>
    {
        public void Configure(EntityTypeBuilder<Academic_Award> builder)
        {
            builder.HasKey(e => e.AwardCode);

            builder.ToTable("AcademicAwards", "dbo");

            // Each relationship is one-way: WithMany() has no collection, so the lookup entities
            // expose no list of awards. The code properties serve as the foreign keys.
            builder.HasOne(e => e.AwardTypeCodeNavigation).WithMany().HasForeignKey(e => e.AwardTypeCode);
            builder.HasOne(e => e.AgencyTypeCodeNavigation).WithMany().HasForeignKey(e => e.AgencyTypeCode);
            builder.HasOne(e => e.AgencyNatureCodeNavigation).WithMany().HasForeignKey(e => e.AgencyNatureCode);
            builder.HasOne(e => e.CurrencyCodeNavigation).WithMany().HasForeignKey(e => e.CurrencyCode);
        }
    }
}
