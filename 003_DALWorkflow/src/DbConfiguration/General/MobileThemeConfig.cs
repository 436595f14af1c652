/*
 * Maps MobileTheme to dbo.MobileThemes with MobileThemeCode as primary key. No other settings are
 * made here.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class MobileThemeConfig : IEntityTypeConfiguration<MobileTheme>
    {
        public void Configure(EntityTypeBuilder<MobileTheme> builder)
        {
            builder.HasKey(e => e.MobileThemeCode);

            builder.ToTable("MobileThemes", "dbo");
        }
    }
}
