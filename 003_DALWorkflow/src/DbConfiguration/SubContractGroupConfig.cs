/*
 * Maps SubContractGroup to dbo.SubContractGroups with SubContractGroupCode as the primary key. The
 * class declares no relationships, columns or generation rules.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class SubContractGroupConfig : IEntityTypeConfiguration<SubContractGroup>
    {
        public void Configure(EntityTypeBuilder<SubContractGroup> builder)
        {
            builder.HasKey(e => e.SubContractGroupCode);

            builder.ToTable("SubContractGroups", "dbo");
        }
    }
}
