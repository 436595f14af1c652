/*
 * Maps DisclaimerRequestSignature to dbo.DisclaimerRequestSignatures with its own key, and links
 * each signature to a security user.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class DisclaimerRequestSignatureConfig : IEntityTypeConfiguration<DisclaimerRequestSignature>
    {
        public void Configure(EntityTypeBuilder<DisclaimerRequestSignature> builder)
        {
            builder.HasKey(e => e.DisclaimerRequestSignatureCode);

            builder.ToTable("DisclaimerRequestSignatures", "dbo");

            // Many signatures can point to one user through UserCode. WithMany() is left empty
            // because no inverse collection is mapped on the user side here.
            builder.HasOne(e => e.SecurityUserNavigation).WithMany().HasForeignKey(e => e.UserCode);
        }
    }
}
