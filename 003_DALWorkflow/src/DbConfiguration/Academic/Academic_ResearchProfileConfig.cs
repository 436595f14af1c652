/*
 * Maps Academic_ResearchProfile to dbo.AcademicResearchProfiles, keyed on ResearchProfileCode,
 * which EF Core would not pick as a key by naming convention alone.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_ResearchProfileConfig : IEntityTypeConfiguration<Academic_ResearchProfile>
    {
        public void Configure(EntityTypeBuilder<Academic_ResearchProfile> builder)
        {
            builder.HasKey(e => e.ResearchProfileCode);

            builder.ToTable("AcademicResearchProfiles", "dbo");
        }
    }
}
