/*
 * Maps the SecurityUserSection entity to the dbo.SecurityUserSections table for Entity Framework
 * Core, using SecurityUserSectionCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class SecurityUserSectionConfig : IEntityTypeConfiguration<SecurityUserSection>
    {
        public void Configure(EntityTypeBuilder<SecurityUserSection> builder)
        {
            builder.HasKey(e => e.SecurityUserSectionCode);

            builder.ToTable("SecurityUserSections", "dbo");
        }
    }
}
