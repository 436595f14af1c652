/*
 * Maps the Projects entity to the dbo.Projects table in Entity Framework Core, keyed on the single
 * column ProjectCode.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class ProjectConfig : IEntityTypeConfiguration<Projects>
    {
        public void Configure(EntityTypeBuilder<Projects> builder)
        {
            builder.HasKey(e => e.ProjectCode);

            builder.ToTable("Projects", "dbo");
        }
    }
}
