using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class ChangeDayoffRequestSignatureConfig : IEntityTypeConfiguration<WF_ChangeDayoffRequestSignature>
    {
        public void Configure(EntityTypeBuilder<WF_ChangeDayoffRequestSignature> builder)
        {
            builder.HasKey(e => e.ChangeDayoffRequestSignatureId);

            builder.ToTable("ChangeDayoffRequestSignatures", "dbo");
        }
    }
}
