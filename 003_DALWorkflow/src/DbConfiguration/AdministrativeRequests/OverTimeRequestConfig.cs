using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class OverTimeRequestConfig : IEntityTypeConfiguration<OverTimeRequest>
    {
        public void Configure(EntityTypeBuilder<OverTimeRequest> builder)
        {
            builder.HasKey(e => e.OverTimeRequestId);

            builder.ToTable("WF_OverTimeRequest", "dbo");
        }
    }
}
