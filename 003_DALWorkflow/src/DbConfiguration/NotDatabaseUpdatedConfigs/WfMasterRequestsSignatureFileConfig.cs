/*
 * Maps MasterRequestsSignatureFile to dbo.MasterRequestsSignatureFiles, keyed by
 * MasterRequestSignatureFileCode. Each file belongs to one MasterRequestsSignature through
 * MasterRequestSignatureCode.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.NotDatabaseUpdatedConfigs
{
    public class WfMasterRequestsSignatureFileConfig : IEntityTypeConfiguration<MasterRequestsSignatureFile>
    {
        public void Configure(EntityTypeBuilder<MasterRequestsSignatureFile> builder)
        {
            builder.HasKey(e => e.MasterRequestSignatureFileCode);

            builder.ToTable("MasterRequestsSignatureFiles", "dbo");
            // Naming both navigations makes these a single relationship, so EF Core does not infer
            // a second foreign key for the MasterRequestsSignatureFiles collection.
            builder.HasOne(e => e.MasterRequestsSignature).WithMany(p => p.MasterRequestsSignatureFiles).HasForeignKey(e => e.MasterRequestSignatureCode);
        }
    }
}
