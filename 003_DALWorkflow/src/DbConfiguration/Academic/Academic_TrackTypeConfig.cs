/*
 * Maps Academic_TrackType to dbo.AcademicTrackTypes with TrackTypeCode as the primary key. The key
 * is set explicitly because EF Core only infers keys named Id.
 */
using DAL.Workflow.Entities.Academic;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.Academic
{
    public class Academic_TrackTypeConfig : IEntityTypeConfiguration<Academic_TrackType>
    {
        public void Configure(EntityTypeBuilder<Academic_TrackType> builder)
        {
            builder.HasKey(e => e.TrackTypeCode);

            builder.ToTable("AcademicTrackTypes", "dbo");
        }
    }
}
