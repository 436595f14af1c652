/*
 * Maps RequestSignaturesFile, an AdministrativeRequests entity, to dbo.WF_RequestSignaturesFile
 * keyed by RequestSignaturesFileCode. No relationships are configured here.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.NotDatabaseUpdatedConfigs
{
    public class RequestSignaturesFileConfig : IEntityTypeConfiguration<RequestSignaturesFile>
    {
        public void Configure(EntityTypeBuilder<RequestSignaturesFile> builder)
        {
            builder.HasKey(e => e.RequestSignaturesFileCode);

            builder.ToTable("WF_RequestSignaturesFile", "dbo");
        }
    }
}
