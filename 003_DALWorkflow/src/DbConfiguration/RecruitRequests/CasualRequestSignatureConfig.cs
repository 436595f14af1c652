/*
 * Maps WF_CasualRequestSignature to dbo.CasualRequestSignatures, keyed by
 * CasualRequestSignatureCode, and links each signature to its SecurityUser.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class CasualRequestSignatureConfig : IEntityTypeConfiguration<WF_CasualRequestSignature>
    {
        public void Configure(EntityTypeBuilder<WF_CasualRequestSignature> builder)
        {
            builder.HasKey(e => e.CasualRequestSignatureCode);

            builder.ToTable("CasualRequestSignatures", "dbo");

            builder.HasOne(e => e.SecurityUser).WithMany().HasForeignKey(e => e.SecurityUserCode);
            // Entity Framework Core treats Approved as the key of a WF_RequestStatus row, so its
            // value refers to a status row rather than standing alone.
            builder.HasOne(e => e.WF_RequestStatus).WithMany().HasForeignKey(e => e.Approved);
        }
    }
}
