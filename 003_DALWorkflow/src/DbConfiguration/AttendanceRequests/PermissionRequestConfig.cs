/*
 * Maps PermissionRequest to dbo.WF_PermissionRequest, keyed by PermissionRequestId. It declares
 * its lookups: the employee, the permission type and kind, the department and HR approval
 * statuses, the creator, and the signature rows that belong to the request.
 */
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

            builder.HasOne(e => e.EmployeeCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeId);
            builder.HasOne(e => e.TimePermissionTypeCodeNavigation).WithMany().HasForeignKey(e => e.TimePermissionCode);
            // ComeLateOrOutEarly serves as a foreign key, so its value must be a key of the entity
            // behind TimePermissionsKindNavigation, not a free code.
            builder.HasOne(e => e.TimePermissionsKindNavigation).WithMany().HasForeignKey(e => e.ComeLateOrOutEarly);
            builder.HasOne(e => e.WfRequestStatus).WithMany().HasForeignKey(e => e.DepartmentApproval);
            builder.HasOne(e => e.HRApprovalStatus).WithMany().HasForeignKey(e => e.HRApproval);
            builder.HasOne(e => e.CreatedByNavigation).WithMany().HasForeignKey(e => e.AddBy);
            builder.HasMany(e => e.PermissionRequestSignatures).WithOne().HasForeignKey(e => e.PermissionRequestId);
        }
    }
}
