/*
 * Maps AirTicketDue to dbo.AirTicketDue, keyed on AirTicketDueCode. The table name is singular,
 * unlike most of the Academic tables mapped alongside it.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class AirTicketDueConfig : IEntityTypeConfiguration<AirTicketDue>
    {
        public void Configure(EntityTypeBuilder<AirTicketDue> builder)
        {
            builder.HasKey(e => e.AirTicketDueCode);

            builder.ToTable("AirTicketDue", "dbo");
        }
    }
}
