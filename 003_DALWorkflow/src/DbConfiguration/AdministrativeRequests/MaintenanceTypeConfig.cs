/*
 * Maps MaintenanceType to dbo.MaintenanceTypes with MaintenanceTypeCode as the primary key.
 * MaintenancesRequest points at these rows through its MaintenanceTypeCode foreign key.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class MaintenanceTypeConfig : IEntityTypeConfiguration<MaintenanceType>
    {
        public void Configure(EntityTypeBuilder<MaintenanceType> builder)
        {
            builder.HasKey(e => e.MaintenanceTypeCode);

            builder.ToTable("MaintenanceTypes", "dbo");
        }
    }
}
