/*
 * Maps Wf_ChangeDayoffRequest to dbo.ChangeDayoffRequests, keyed by ChangeDayoffRequestId. It
 * links the request to the users who added and updated it, the employee, the department approval
 * status, the track and its signature rows.
 */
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

            builder.HasOne(e => e.SecurityUser).WithMany().HasForeignKey(e => e.RecordAddBy);
            // SecurityUser and SecurityUser2 both point at the same user type, so each one names
            // its own foreign key, RecordAddBy or RecordUpdateBy.
            builder.HasOne(e => e.SecurityUser2).WithMany().HasForeignKey(e => e.RecordUpdateBy);
            builder.HasOne(e => e.Employees).WithMany().HasForeignKey(e => e.EmployeeId);
            builder.HasOne(e => e.WF_RequestStatus).WithMany().HasForeignKey(e => e.DepartmentApproval);
            builder.HasOne(e => e.WF_Track).WithMany().HasForeignKey(e => e.TrackCode);
            builder.HasMany(e => e.ChangeDayoffRequestSignatureCodeNavigation).WithOne().HasForeignKey(p => p.ChangeDayoffRequestId);
        }
    }
}
