/*
 * Maps OverTimeSymphonyRequestSignature to dbo.OverTimeSymphonyRequestSignatures with
 * OverTimeSymphonyRequestSignatureId as its key. No relationship to the symphony request is
 * declared, so any link is left to EF Core conventions.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class OverTimeSymphonyRequestSignatureConfig : IEntityTypeConfiguration<OverTimeSymphonyRequestSignature>
    {
        public void Configure(EntityTypeBuilder<OverTimeSymphonyRequestSignature> builder)
        {
            builder.HasKey(e => e.OverTimeSymphonyRequestSignatureId);

            builder.ToTable("OverTimeSymphonyRequestSignatures", "dbo");
        }
    }
}
