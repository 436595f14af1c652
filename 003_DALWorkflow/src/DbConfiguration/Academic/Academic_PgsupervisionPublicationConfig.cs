/*
 * Maps Academic_PgsupervisionPublication to dbo.AcademicPgsupervisionPublications.
 * PgsupervisionPublicationCode is declared as the key explicitly, because EF Core's Id naming
 * convention would not find it.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_PgsupervisionPublicationConfig : IEntityTypeConfiguration<Academic_PgsupervisionPublication>
    {
        public void Configure(EntityTypeBuilder<Academic_PgsupervisionPublication> builder)
        {
            builder.HasKey(e => e.PgsupervisionPublicationCode);

            builder.ToTable("AcademicPgsupervisionPublications", "dbo");
        }
    }
}
