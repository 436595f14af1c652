/*
 * Maps SalaryDetail to dbo.Salary_Details and links each row to its band.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class SalaryDetailConfig : IEntityTypeConfiguration<SalaryDetail>
    {
        public void Configure(EntityTypeBuilder<SalaryDetail> builder)
        {
            // Composite key: one row per employee per band. For example, employee 5 may hold bands
            // 1 and 2, but not band 1 twice.
            builder.HasKey(e => new { e.EmployeeCode, e.BandCode });

            builder.ToTable("Salary_Details", "dbo");

            builder.HasOne(e => e.BandCodeNavigation).WithMany().HasForeignKey(e => e.BandCode);
        }
    }
}
