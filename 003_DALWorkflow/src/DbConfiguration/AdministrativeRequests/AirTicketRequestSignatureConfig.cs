/*
 * Maps WF_AirTicketRequestSignature to dbo.WF_AirTicketRequestSignature, keyed on
 * AirTicketRequestSignatureCode. Any link to its request is left to EF Core conventions, because
 * none is declared here.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class AirTicketRequestSignatureConfig : IEntityTypeConfiguration<WF_AirTicketRequestSignature>
    {
        public void Configure(EntityTypeBuilder<WF_AirTicketRequestSignature> builder)
        {
            builder.HasKey(e => e.AirTicketRequestSignatureCode);

            builder.ToTable("WF_AirTicketRequestSignature", "dbo");
        }
    }
}
