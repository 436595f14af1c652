/*
 * Maps WfRequestTypeSubContractGroup to dbo.WfRequestTypeSubContractGroups with
 * RequestTypeSubContractGroupCode as primary key; no relationships are configured in this class.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfRequestTypeSubContractGroupConfig : IEntityTypeConfiguration<WfRequestTypeSubContractGroup>
    {
        public void Configure(EntityTypeBuilder<WfRequestTypeSubContractGroup> builder)
        {
            builder.HasKey(e => e.RequestTypeSubContractGroupCode);

            builder.ToTable("WfRequestTypeSubContractGroups", "dbo");
        }
    }
}
