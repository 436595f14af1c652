/*
 * Maps WFTrackMaxDaysDetail to dbo.WF_TrackMaxDaysDetail with TrackMaxDaysDetailCode as the
 * primary key. This class sets no relationships.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WFTrackMaxDaysDetailConfig : IEntityTypeConfiguration<WFTrackMaxDaysDetail>
    {
        public void Configure(EntityTypeBuilder<WFTrackMaxDaysDetail> builder)
        {
            builder.HasKey(e => e.TrackMaxDaysDetailCode);

            builder.ToTable("WF_TrackMaxDaysDetail", "dbo");
        }
    }
}
