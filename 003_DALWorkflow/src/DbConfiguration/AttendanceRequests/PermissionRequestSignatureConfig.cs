/*
 * Maps PermissionRequestSignature to dbo.PermissionRequestSignatures, keyed by
 * PermissionRequestSignatureId; the link to its request comes from PermissionRequestConfig.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class PermissionRequestSignatureConfig : IEntityTypeConfiguration<PermissionRequestSignature>
    {
        public void Configure(EntityTypeBuilder<PermissionRequestSignature> builder)
        {
            builder.HasKey(e => e.PermissionRequestSignatureId);

            builder.ToTable("PermissionRequestSignatures", "dbo");

            // UserId is the foreign key for UserCodeNavigation, and the user type keeps no
            // collection of signatures.
            builder.HasOne(e => e.UserCodeNavigation).WithMany().HasForeignKey(e => e.UserId);
        }
    }
}
