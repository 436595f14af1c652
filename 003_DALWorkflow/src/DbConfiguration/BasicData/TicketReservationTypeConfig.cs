/*
 * Maps the TicketReservationType entity to the dbo.TicketReservationType table for Entity
 * Framework Core, using TicketReservationTypeCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class TicketReservationTypeConfig : IEntityTypeConfiguration<TicketReservationType>
    {
        public void Configure(EntityTypeBuilder<TicketReservationType> builder)
        {
            builder.HasKey(e => e.TicketReservationTypeCode);

            builder.ToTable("TicketReservationType", "dbo");
        }
    }
}
