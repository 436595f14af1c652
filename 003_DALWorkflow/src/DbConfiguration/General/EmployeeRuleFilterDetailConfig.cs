/*
 * Maps EmployeeRuleFilterDetail to dbo.EmployeeRuleFilterDetails keyed by
 * EmployeeRuleFilterDetailId. Its parent link is configured in EmployeeRuleFilterConfig.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class EmployeeRuleFilterDetailConfig : IEntityTypeConfiguration<EmployeeRuleFilterDetail>
    {
        public void Configure(EntityTypeBuilder<EmployeeRuleFilterDetail> builder)
        {
            builder.HasKey(e => e.EmployeeRuleFilterDetailId);

            builder.ToTable("EmployeeRuleFilterDetails", "dbo");
        }
    }
}
