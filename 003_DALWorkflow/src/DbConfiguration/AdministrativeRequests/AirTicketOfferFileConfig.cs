/*
 * Maps Wf_AirTicketOfferFile to dbo.Wf_AirTicketOfferFile with AirTicketOfferFileCode as its key.
 * The Wf prefix casing differs from the WF_ entities and is used exactly as written.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class AirTicketOfferFileConfig : IEntityTypeConfiguration<Wf_AirTicketOfferFile>
    {
        public void Configure(EntityTypeBuilder<Wf_AirTicketOfferFile> builder)
        {
            builder.HasKey(e => e.AirTicketOfferFileCode);

            builder.ToTable("Wf_AirTicketOfferFile", "dbo");
        }
    }
}
