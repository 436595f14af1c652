/*
 * Maps the WF_AirTicketOffer entity to dbo.WF_AirTicketOffer with AirTicketOfferCode as the
 * primary key, even though this configuration class's own name drops the WF_ prefix.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class AirTicketOfferConfig : IEntityTypeConfiguration<WF_AirTicketOffer>
    {
        public void Configure(EntityTypeBuilder<WF_AirTicketOffer> builder)
        {
            builder.HasKey(e => e.AirTicketOfferCode);

            builder.ToTable("WF_AirTicketOffer", "dbo");
        }
    }
}
