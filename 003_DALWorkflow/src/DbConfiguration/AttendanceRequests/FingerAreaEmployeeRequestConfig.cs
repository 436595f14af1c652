/*
 * Maps FingerAreaEmployeeRequest to dbo.FingerAreaEmployeeRequests, identified by
 * FingerAreaEmployeeRequestCode alone; no navigations are configured in this class.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class FingerAreaEmployeeRequestConfig : IEntityTypeConfiguration<FingerAreaEmployeeRequest>
    {
        public void Configure(EntityTypeBuilder<FingerAreaEmployeeRequest> builder)
        {
            builder.HasKey(e => e.FingerAreaEmployeeRequestCode);

            builder.ToTable("FingerAreaEmployeeRequests", "dbo");
        }
    }
}
