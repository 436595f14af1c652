/*
 * Maps OverTimeRequestSignature to dbo.OverTimeRequestSignatures, keyed on
 * OverTimeRequestSignatureId. Its link to the request is set up from the request side, in
 * OverTimeRequestConfig.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class OverTimeRequestSignatureConfig : IEntityTypeConfiguration<OverTimeRequestSignature>
    {
        public void Configure(EntityTypeBuilder<OverTimeRequestSignature> builder)
        {
            builder.HasKey(e => e.OverTimeRequestSignatureId);

            builder.ToTable("OverTimeRequestSignatures", "dbo");
        }
    }
}
