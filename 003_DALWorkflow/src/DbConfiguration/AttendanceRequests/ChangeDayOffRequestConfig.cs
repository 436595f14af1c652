using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class ChangeDayOffRequestConfig : IEntityTypeConfiguration<Wf_ChangeDayoffRequest>
    {
        public void Configure(EntityTypeBuilder<Wf_ChangeDayoffRequest> builder)
        {
            builder.HasKey(e => e.ChangeDayoffRequestId);

            builder.ToTable("ChangeDayoffRequests", "dbo");
        }
    }
}
