/*
 * Maps WfTrack to dbo.WF_Track keyed by TrackId, with a one-to-many link to its details and a
 * many-to-one link to its request type.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfTrackConfig : IEntityTypeConfiguration<WfTrack>
    {
        public void Configure(EntityTypeBuilder<WfTrack> builder)
        {
            builder.HasKey(e => e.TrackId);

            builder.ToTable("WF_Track", "dbo");

            // Each detail's TrackId holds the owning track's key; WithOne() gives details no
            // navigation back to the track.
            builder.HasMany(e => e.WfTrackDetails).WithOne().HasForeignKey(e => e.TrackId);

            builder.HasOne(e => e.RequestType).WithMany().HasForeignKey(e => e.RequestTypeId);
        }
    }
}
