/*
 * Maps the EmpDelegationSection entity to the dbo.EmpDelegationSections table for Entity Framework
 * Core, using EmpDelegationSectionCode as its single-column primary key.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class EmpDelegationSectionConfig : IEntityTypeConfiguration<EmpDelegationSection>
    {
        public void Configure(EntityTypeBuilder<EmpDelegationSection> builder)
        {
            builder.HasKey(e => e.EmpDelegationSectionCode);

            builder.ToTable("EmpDelegationSections", "dbo");
        }
    }
}
