/*
 * Maps OverTimeSymphonyRequest to dbo.WF_OverTimeSymphonyRequest, keyed on OverTimeRequestId as
 * OverTimeRequest is, but without any of that entity's relationship mappings.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class OverTimeSymphonyRequestConfig : IEntityTypeConfiguration<OverTimeSymphonyRequest>
    {
        public void Configure(EntityTypeBuilder<OverTimeSymphonyRequest> builder)
        {
            builder.HasKey(e => e.OverTimeRequestId);

            builder.ToTable("WF_OverTimeSymphonyRequest", "dbo");
        }
    }
}
