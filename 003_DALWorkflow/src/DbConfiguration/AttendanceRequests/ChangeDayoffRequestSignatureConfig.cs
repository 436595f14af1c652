/*
 * Maps WF_ChangeDayoffRequestSignature to dbo.ChangeDayoffRequestSignatures, keyed by
 * ChangeDayoffRequestSignatureId, with links to the user and a request status.
 */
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

            builder.HasOne(e => e.SecurityUser).WithMany().HasForeignKey(e => e.SecurityUserCode);
            // Approved is used as the foreign key of WF_RequestStatus, so its values must match
            // keys of that status entity.
            builder.HasOne(e => e.WF_RequestStatus).WithMany().HasForeignKey(e => e.Approved);
        }
    }
}
