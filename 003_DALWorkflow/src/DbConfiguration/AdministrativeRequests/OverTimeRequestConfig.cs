/*
 * Maps OverTimeRequest to dbo.WF_OverTimeRequest and wires its references to the employee, the
 * approval status, the creating and modifying users and the track, plus its signature and detail
 * collections.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class OverTimeRequestConfig : IEntityTypeConfiguration<OverTimeRequest>
    {
        public void Configure(EntityTypeBuilder<OverTimeRequest> builder)
        {
            builder.HasKey(e => e.OverTimeRequestId);

            builder.ToTable("WF_OverTimeRequest", "dbo");

            builder.HasOne(e => e.EmployeeCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeId);
            // DepartmentApproval holds a status key, so the department's approval state is read
            // through the WfRequestStatus navigation.
            builder.HasOne(e => e.WfRequestStatus).WithMany().HasForeignKey(e => e.DepartmentApproval);
            builder.HasOne(e => e.CreatedByNavigation).WithMany().HasForeignKey(e => e.RecordAddBy);
            builder.HasOne(e => e.ModifiedByNavigation).WithMany().HasForeignKey(e => e.ModifiedBy);
            builder.HasOne(e => e.TrackCodeNavigation).WithMany().HasForeignKey(e => e.TrackCode);
            // Signatures point back to the request through OverTimeRequestCodeNavigation, whereas
            // the details relationship below has no navigation on the detail side.
            builder.HasMany(e => e.WfOverTimeRequestSignatures).WithOne(e => e.OverTimeRequestCodeNavigation).HasForeignKey(e => e.OverTimeRequestId);
            builder.HasMany(e => e.WfOverTimeRequestDetails).WithOne().HasForeignKey(e => e.OverTimeRequestId);
        }
    }
}
