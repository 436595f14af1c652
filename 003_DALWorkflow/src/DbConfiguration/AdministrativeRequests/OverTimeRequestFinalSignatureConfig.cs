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
        }
    }
}
