/*
 * Maps VehiclesRequest to dbo.VehiclesRequests, keyed by VehiclesRequestCode; other columns are
 * left to EF Core conventions.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class VehiclesRequestConfig : IEntityTypeConfiguration<VehiclesRequest>
    {
        public void Configure(EntityTypeBuilder<VehiclesRequest> builder)
        {
            builder.HasKey(e => e.VehiclesRequestCode);

            builder.ToTable("VehiclesRequests", "dbo");
        }
    }
}
