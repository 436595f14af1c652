using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class MaintenancesRequestConfig : IEntityTypeConfiguration<MaintenancesRequest>
    {
        public void Configure(EntityTypeBuilder<MaintenancesRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("MaintenancesRequests", "dbo");

            builder.HasOne(e => e.WFMaintenanceTypeCodeNavigation).WithMany().HasForeignKey(e => e.MaintenanceTypeCode);
        }
    }
}
