/*
 * Maps WF_AirTicketRequest to dbo.WF_AirTicketRequest with AirTicketRequestCode as the primary
 * key. No relationships are configured here, so any navigations rely on EF Core conventions.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class AirTicketRequestConfig : IEntityTypeConfiguration<WF_AirTicketRequest>
    {
        public void Configure(EntityTypeBuilder<WF_AirTicketRequest> builder)
        {
            builder.HasKey(e => e.AirTicketRequestCode);

            builder.ToTable("WF_AirTicketRequest", "dbo");
        }
    }
}
