/*
 * Maps the EmployeeMobileAppData entity to the dbo.EmployeeMobileAppDatas table for Entity
 * Framework Core, using EmployeeMobileAppDataCode as its single-column primary key.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class EmployeeMobileAppDataConfig : IEntityTypeConfiguration<EmployeeMobileAppData>
    {
        public void Configure(EntityTypeBuilder<EmployeeMobileAppData> builder)
        {
            builder.HasKey(e => e.EmployeeMobileAppDataCode);

            builder.ToTable("EmployeeMobileAppDatas", "dbo");
        }
    }
}
