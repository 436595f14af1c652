/*
 * Gives EF Core the key and table for Academic_ResearchProfileType: its rows live in
 * dbo.AcademicResearchProfileTypes and are identified by ResearchProfileTypeCode alone.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_ResearchProfileTypeConfig : IEntityTypeConfiguration<Academic_ResearchProfileType>
    {
        public void Configure(EntityTypeBuilder<Academic_ResearchProfileType> builder)
        {
            builder.HasKey(e => e.ResearchProfileTypeCode);

            builder.ToTable("AcademicResearchProfileTypes", "dbo");
        }
    }
}
