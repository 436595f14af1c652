/*
 * Maps OverTimeRequestDetails to dbo.OverTimeRequestDetails with OverTimeRequestDetailCode as its
 * key. The OverTimeRequestId foreign key to the parent request is configured in
 * OverTimeRequestConfig.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class OverTimeRequestDetailConfig : IEntityTypeConfiguration<OverTimeRequestDetails>
    {
        public void Configure(EntityTypeBuilder<OverTimeRequestDetails> builder)
        {
            builder.HasKey(e => e.OverTimeRequestDetailCode);

            builder.ToTable("OverTimeRequestDetails", "dbo");
        }
    }
}
