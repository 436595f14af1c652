/*
 * Maps WfMasterRequestsSignature to dbo.WfMasterRequestsSignatures, keyed by
 * MasterRequestSignatureCode, and ties each signature to a user through UserCode.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfMasterRequestsSignatureConfig : IEntityTypeConfiguration<WfMasterRequestsSignature>
    {
        public void Configure(EntityTypeBuilder<WfMasterRequestsSignature> builder)
        {
            builder.HasKey(e => e.MasterRequestSignatureCode);

            builder.ToTable("WfMasterRequestsSignatures", "dbo");
            // No inverse collection is named, so a user has no navigation listing these
            // signatures.
            builder.HasOne(e => e.UserCodeNavigation).WithMany().HasForeignKey(e => e.UserCode);
        }
    }
}
