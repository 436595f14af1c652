/*
 * Maps EmployeesData to dbo.EmployeesData, keyed by EmployeesDataCode, with no relationships set
 * in this class.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class EmployeesDataConfig : IEntityTypeConfiguration<EmployeesData>
    {
        public void Configure(EntityTypeBuilder<EmployeesData> builder)
        {
            builder.HasKey(e => e.EmployeesDataCode);

            builder.ToTable("EmployeesData", "dbo");
        }
    }
}
