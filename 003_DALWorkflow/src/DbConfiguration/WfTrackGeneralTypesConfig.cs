/*
 * Maps WfTrackGeneralTypes to dbo.WfTrackGeneralTypes with TrackGeneralTypeCode as primary key;
 * only the key and table name are set.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfTrackGeneralTypesConfig : IEntityTypeConfiguration<WfTrackGeneralTypes>
    {
        public void Configure(EntityTypeBuilder<WfTrackGeneralTypes> builder)
        {
            builder.HasKey(e => e.TrackGeneralTypeCode);

            builder.ToTable("WfTrackGeneralTypes", "dbo");
        }
    }
}
