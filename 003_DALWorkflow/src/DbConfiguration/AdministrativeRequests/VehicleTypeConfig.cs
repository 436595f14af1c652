/*
 * Maps VehicleType to dbo.VehicleTypes with VehicleTypeCode as its single key column and no
 * explicit relationships.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class VehicleTypeConfig : IEntityTypeConfiguration<VehicleType>
    {
        public void Configure(EntityTypeBuilder<VehicleType> builder)
        {
            builder.HasKey(e => e.VehicleTypeCode);

            builder.ToTable("VehicleTypes", "dbo");
        }
    }
}
