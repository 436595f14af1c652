/*
 * Maps RequestsFile to dbo.WF_RequestsFile, keyed by RequestsFileCode, so each stored request-file
 * row has its own identity.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class RequestsFileConfig : IEntityTypeConfiguration<RequestsFile>
    {
        public void Configure(EntityTypeBuilder<RequestsFile> builder)
        {
            builder.HasKey(e => e.RequestsFileCode);

            builder.ToTable("WF_RequestsFile", "dbo");
        }
    }
}
