/*
 * Maps WfMasterRequestsFile to table dbo.WfMasterRequestsFiles with MasterRequestFileCode as
 * primary key; no relationships are configured in this class.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfMasterRequestsFileConfig : IEntityTypeConfiguration<WfMasterRequestsFile>
    {
        public void Configure(EntityTypeBuilder<WfMasterRequestsFile> builder)
        {
            builder.HasKey(e => e.MasterRequestFileCode);

            builder.ToTable("WfMasterRequestsFiles", "dbo");
        }
    }
}
