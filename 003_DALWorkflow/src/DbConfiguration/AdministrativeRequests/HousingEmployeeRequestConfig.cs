/*
 * Maps HousingEmployeeRequest to dbo.HousingEmployeeRequests with its own
 * HousingEmployeeRequestCode key. Unlike the master-code requests, it leaves value generation for
 * the key at EF Core's default.
 */
using DAL.Workflow.Entities.AdministrativeRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AdministrativeRequests
{
    public class HousingEmployeeRequestConfig : IEntityTypeConfiguration<HousingEmployeeRequest>
    {
        public void Configure(EntityTypeBuilder<HousingEmployeeRequest> builder)
        {
            builder.HasKey(e => e.HousingEmployeeRequestCode);

            builder.ToTable("HousingEmployeeRequests", "dbo");
        }
    }
}
