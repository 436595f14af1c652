/*
 * Maps PenaltyRequestSignature to dbo.PenaltyRequestSignatures keyed by
 * PenaltyRequestSignatureCode, and links each signature to one security user through
 * SecurityUserCode, with no collection of signatures on the user side.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class PenaltyRequestSignatureConfig : IEntityTypeConfiguration<PenaltyRequestSignature>
    {
        public void Configure(EntityTypeBuilder<PenaltyRequestSignature> builder)
        {
            builder.HasKey(e => e.PenaltyRequestSignatureCode);

            builder.ToTable("PenaltyRequestSignatures", "dbo");

            builder.HasOne(e => e.SecurityUserNavigation).WithMany().HasForeignKey(e => e.SecurityUserCode);
        }
    }
}
