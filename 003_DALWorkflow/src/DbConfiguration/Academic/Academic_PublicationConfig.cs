/*
 * Maps Academic_Publication to dbo.AcademicPublications. HasKey names PublicationCode as the
 * primary key, since EF Core looks only for Id-style property names.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_PublicationConfig : IEntityTypeConfiguration<Academic_Publication>
    {
        public void Configure(EntityTypeBuilder<Academic_Publication> builder)
        {
            builder.HasKey(e => e.PublicationCode);

            builder.ToTable("AcademicPublications", "dbo");
        }
    }
}
