/*
 * Maps the TicketType entity to the dbo.TicketTypes table for Entity Framework Core, using
 * TicketTypeCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class TicketTypeConfig : IEntityTypeConfiguration<TicketType>
    {
        public void Configure(EntityTypeBuilder<TicketType> builder)
        {
            builder.HasKey(e => e.TicketTypeCode);

            builder.ToTable("TicketTypes", "dbo");
        }
    }
}
