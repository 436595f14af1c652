/*
 * Maps Employee to dbo.Employees keyed by EmployeeCode, and links each employee to one section
 * through SectionCode, reachable via SectionCodeNavigation, with no collection of employees on the
 * section side.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class EmployeeConfig : IEntityTypeConfiguration<Employee>
    {
        public void Configure(EntityTypeBuilder<Employee> builder)
        {
            builder.HasKey(e => e.EmployeeCode);

            builder.ToTable("Employees", "dbo");

            builder.HasOne(e => e.SectionCodeNavigation).WithMany().HasForeignKey(e => e.SectionCode);
        }
    }
}
