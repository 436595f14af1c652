/*
 * Maps WfOtherEmployeeTrack to dbo.WfOtherEmployeeTracks with OtherEmployeeTrackCode as primary
 * key; only the key and table name are set here.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfOtherEmployeeTrackConfig : IEntityTypeConfiguration<WfOtherEmployeeTrack>
    {
        public void Configure(EntityTypeBuilder<WfOtherEmployeeTrack> builder)
        {
            builder.HasKey(e => e.OtherEmployeeTrackCode);

            builder.ToTable("WfOtherEmployeeTracks", "dbo");
        }
    }
}
