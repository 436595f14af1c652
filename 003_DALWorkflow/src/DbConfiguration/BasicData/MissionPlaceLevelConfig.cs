/*
 * Maps MissionPlaceLevel to dbo.WF_MissionPlaceLevel with a composite key, so each
 * MissionPlaceCode and LevelCode pair can appear only once, while either value alone may repeat.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class MissionPlaceLevelConfig : IEntityTypeConfiguration<MissionPlaceLevel>
    {
        public void Configure(EntityTypeBuilder<MissionPlaceLevel> builder)
        {
            builder.HasKey(e => new { e.MissionPlaceCode, e.LevelCode });

            builder.ToTable("WF_MissionPlaceLevel", "dbo");
        }
    }
}
