using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class PermissionRequestConfig : IEntityTypeConfiguration<PermissionRequest>
    {
        public void Configure(EntityTypeBuilder<PermissionRequest> builder)
        {
            builder.HasKey(e => e.PermissionRequestId);

            builder.ToTable("WF_PermissionRequest", "dbo");
        }
    }
}
