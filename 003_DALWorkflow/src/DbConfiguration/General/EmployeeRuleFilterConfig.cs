/*
 * Maps EmployeeRuleFilter to the singular table dbo.EmployeeRuleFilter keyed by
 * EmployeeRuleFilterId. It owns an Audit value set up by CreateModifyConfig.Configure and has a
 * one-to-many to EmployeeRuleFilterDetails joined on the detail's EmployeeRuleFilterId.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class EmployeeRuleFilterConfig : IEntityTypeConfiguration<EmployeeRuleFilter>
    {
        public void Configure(EntityTypeBuilder<EmployeeRuleFilter> builder)
        {
            builder.HasKey(e => e.EmployeeRuleFilterId);

            builder.ToTable("EmployeeRuleFilter", "dbo");

            builder.OwnsOne(e => e.Audit, CreateModifyConfig.Configure);
            builder.HasMany(e => e.EmployeeRuleFilterDetails).WithOne().HasForeignKey(e => e.EmployeeRuleFilterId);
        }
    }
}
