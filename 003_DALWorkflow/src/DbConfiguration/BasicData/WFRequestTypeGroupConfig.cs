/*
 * Maps the WFRequestTypeGroup entity to the dbo.WFRequestTypeGroups table for Entity Framework
 * Core, using RequestTypeGroupCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class WFRequestTypeGroupConfig : IEntityTypeConfiguration<WFRequestTypeGroup>
    {
        public void Configure(EntityTypeBuilder<WFRequestTypeGroup> builder)
        {
            builder.HasKey(e => e.RequestTypeGroupCode);

            builder.ToTable("WFRequestTypeGroups", "dbo");
        }
    }
}
