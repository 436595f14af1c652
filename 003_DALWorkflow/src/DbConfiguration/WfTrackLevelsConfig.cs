/*
 * Maps WfTrackLevel to the dbo.WF_TrackLevels table with TrackLevelCode as primary key, and
 * nothing more.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfTrackLevelsConfig : IEntityTypeConfiguration<WfTrackLevel>
    {
        public void Configure(EntityTypeBuilder<WfTrackLevel> builder)
        {
            builder.HasKey(e => e.TrackLevelCode);

            builder.ToTable("WF_TrackLevels", "dbo");
        }
    }
}
