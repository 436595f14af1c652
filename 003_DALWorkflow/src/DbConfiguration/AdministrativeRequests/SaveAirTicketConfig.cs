/*
 * Maps SaveAirTicket to dbo.SaveAirTicket, with SaveAirTicketCode as its only key column; it sets
 * no relationships or column renames.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class SaveAirTicketConfig : IEntityTypeConfiguration<SaveAirTicket>
    {
        public void Configure(EntityTypeBuilder<SaveAirTicket> builder)
        {
            builder.HasKey(e => e.SaveAirTicketCode);

            builder.ToTable("SaveAirTicket", "dbo");
        }
    }
}
