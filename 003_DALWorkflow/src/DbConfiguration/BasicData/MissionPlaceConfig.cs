/*
 * Maps the MissionPlace entity to the dbo.WF_MissionPlace table for Entity Framework Core, using
 * MissionPlaceCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class MissionPlaceConfig : IEntityTypeConfiguration<MissionPlace>
    {
        public void Configure(EntityTypeBuilder<MissionPlace> builder)
        {
            builder.HasKey(e => e.MissionPlaceCode);

            builder.ToTable("WF_MissionPlace", "dbo");
        }
    }
}
