/*
 * Maps WfTrackMaxDay to dbo.WF_TrackMaxDays with TrackMaxDayCode as primary key; no relationships
 * are configured.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfTrackMaxDayConfig : IEntityTypeConfiguration<WfTrackMaxDay>
    {
        public void Configure(EntityTypeBuilder<WfTrackMaxDay> builder)
        {
            builder.HasKey(e => e.TrackMaxDayCode);

            builder.ToTable("WF_TrackMaxDays", "dbo");
        }
    }
}
