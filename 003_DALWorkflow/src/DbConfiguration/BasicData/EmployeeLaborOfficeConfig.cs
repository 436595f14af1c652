/*
 * Maps EmployeeLaborOffice to dbo.EmployeeLaborOffices with EmployeeLaborOfficeCode as its key;
 * other properties are mapped by EF Core convention.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class EmployeeLaborOfficeConfig : IEntityTypeConfiguration<EmployeeLaborOffice>
    {
        public void Configure(EntityTypeBuilder<EmployeeLaborOffice> builder)
        {
            builder.HasKey(e => e.EmployeeLaborOfficeCode);

            builder.ToTable("EmployeeLaborOffices", "dbo");
        }
    }
}
