/*
 * Maps TargetRequest to dbo.TargetRequests, keyed by TargetRequestCode; no navigations or column
 * renames are configured in this class.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class TargetRequestConfig : IEntityTypeConfiguration<TargetRequest>
    {
        public void Configure(EntityTypeBuilder<TargetRequest> builder)
        {
            builder.HasKey(e => e.TargetRequestCode);

            builder.ToTable("TargetRequests", "dbo");
        }
    }
}
