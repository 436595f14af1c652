using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    /// <summary>
    /// A security table of the ERP, like SecurityPrivilege: kept out of the workflow's migrations.
    /// </summary>
    public class SecurityGroupConfig : IEntityTypeConfiguration<SecurityGroup>
    {
        public void Configure(EntityTypeBuilder<SecurityGroup> builder)
        {
            builder.HasKey(e => e.SecurityGroupCode);

            builder.ToTable("SecurityGroup", "dbo", t => t.ExcludeFromMigrations());
        }
    }
}
