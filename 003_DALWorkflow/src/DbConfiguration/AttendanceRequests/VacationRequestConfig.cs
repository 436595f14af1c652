/*
 * Maps VacationRequest to dbo.WF_VacationRequest, keyed by VacationRequestId. It links the request
 * to the employee, the creator, the department and HR approval statuses, and its signatures.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class VacationRequestConfig : IEntityTypeConfiguration<VacationRequest>
    {
        public void Configure(EntityTypeBuilder<VacationRequest> builder)
        {
            builder.HasKey(e => e.VacationRequestId);

            builder.ToTable("WF_VacationRequest", "dbo");

            builder.HasOne(e => e.EmployeeCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeId);
            builder.HasOne(e => e.CreatedByNavigation).WithMany().HasForeignKey(e => e.AddBy);
            builder.HasOne(e => e.WfRequestStatus).WithMany().HasForeignKey(e => e.DepartmentApproval);
            builder.HasOne(e => e.HRApprovalStatusNavigation).WithMany().HasForeignKey(e => e.Hrapproval);
            // WithOne() has no navigation, so a signature knows its request only through
            // VacationRequestId; the request holds the collection.
            builder.HasMany(e => e.VacationRequestSignatures).WithOne().HasForeignKey(e => e.VacationRequestId);
        }
    }
}
