/*
 * Maps WfTrackNationalities to dbo.WfTrackNationalities, keyed by TrackNationalityCode; no
 * relationships or column settings are configured.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfTrackNationalitiesConfig : IEntityTypeConfiguration<WfTrackNationalities>
    {
        public void Configure(EntityTypeBuilder<WfTrackNationalities> builder)
        {
            builder.HasKey(e => e.TrackNationalityCode);

            builder.ToTable("WfTrackNationalities", "dbo");
        }
    }
}
