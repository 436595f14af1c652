/*
 * Maps WF_NewHireRequestSignature to dbo.WfNewHireRequestSignatures. Each signature row is
 * identified by NewHireRequestSignatureCode alone, rather than by its request and signer.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class NewHireRequestSignatureConfig : IEntityTypeConfiguration<WF_NewHireRequestSignature>
    {
        public void Configure(EntityTypeBuilder<WF_NewHireRequestSignature> builder)
        {
            builder.HasKey(e => e.NewHireRequestSignatureCode);

            builder.ToTable("WfNewHireRequestSignatures", "dbo");
        }
    }
}
