/*
 * Maps Academic_Sponser to dbo.AcademicSponsers with SponserCode as its primary key. The table
 * name is used exactly as spelled here in generated SQL.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_SponserConfig : IEntityTypeConfiguration<Academic_Sponser>
    {
        public void Configure(EntityTypeBuilder<Academic_Sponser> builder)
        {
            builder.HasKey(e => e.SponserCode);

            builder.ToTable("AcademicSponsers", "dbo");
        }
    }
}
