/*
 * Maps the EmploymentStatu entity to dbo.EmploymentStatus, keyed by EmploymentStatusCode; no
 * navigations are configured in this class.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class EmploymentStatuConfig : IEntityTypeConfiguration<EmploymentStatu>
    {
        public void Configure(EntityTypeBuilder<EmploymentStatu> builder)
        {
            builder.HasKey(e => e.EmploymentStatusCode);

            builder.ToTable("EmploymentStatus", "dbo");
        }
    }
}
