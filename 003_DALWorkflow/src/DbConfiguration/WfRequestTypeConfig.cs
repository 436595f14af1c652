/*
 * Maps the BasicData WfRequestType entity to dbo.WF_RequestType, keyed by RequestTypeId; the
 * WfTrack configuration points its RequestTypeId foreign key here.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfRequestTypeConfig : IEntityTypeConfiguration<WfRequestType>
    {
        public void Configure(EntityTypeBuilder<WfRequestType> builder)
        {
            builder.HasKey(e => e.RequestTypeId);

            builder.ToTable("WF_RequestType", "dbo");
        }
    }
}
