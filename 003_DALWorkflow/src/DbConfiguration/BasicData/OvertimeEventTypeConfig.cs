/*
 * Maps the OverTimeEventType entity to the dbo.OvertimeEventTypes table for Entity Framework Core,
 * using OverTimeEventTypeCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class OvertimeEventTypeConfig : IEntityTypeConfiguration<OverTimeEventType>
    {
        public void Configure(EntityTypeBuilder<OverTimeEventType> builder)
        {
            builder.HasKey(e => e.OverTimeEventTypeCode);

            builder.ToTable("OvertimeEventTypes", "dbo");
        }
    }
}
