/*
 * Maps OverTimeRequestFinalSignature to dbo.WF_OverTimeRequestFinalSignature and links each final
 * signature to its overtime request, an approval status and a user.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class OverTimeRequestFinalSignatureConfig : IEntityTypeConfiguration<OverTimeRequestFinalSignature>
    {
        public void Configure(EntityTypeBuilder<OverTimeRequestFinalSignature> builder)
        {
            builder.HasKey(e => e.OverTimeRequestFinalSignatureId);

            builder.ToTable("WF_OverTimeRequestFinalSignature", "dbo");

            // This side names the request's WfOverTimeRequestFinalSignatures collection, so EF
            // Core treats both navigations as a single relationship rather than as two separate
            // ones.
            builder.HasOne(e => e.OverTimeRequestCodeNavigation).WithMany(p => p.WfOverTimeRequestFinalSignatures).HasForeignKey(e => e.OverTimeRequestId);
            builder.HasOne(e => e.WfRequestStatus).WithMany().HasForeignKey(e => e.Approved);
            builder.HasOne(e => e.UserCodeNavigation).WithMany().HasForeignKey(e => e.UserId);
        }
    }
}
