/*
 * Maps WfTrackDetail to dbo.WfTrackDetails keyed by TrackDetailCode; its TrackId foreign key to
 * WfTrack is configured from the track side.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfTrackDetailConfig : IEntityTypeConfiguration<WfTrackDetail>
    {
        public void Configure(EntityTypeBuilder<WfTrackDetail> builder)
        {
            builder.HasKey(e => e.TrackDetailCode);

            builder.ToTable("WfTrackDetails", "dbo");
        }
    }
}
