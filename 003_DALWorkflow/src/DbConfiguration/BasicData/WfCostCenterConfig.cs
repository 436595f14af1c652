/*
 * Maps WfCostCenter to dbo.WF_CostCenter keyed by CostCenterCode, a table separate from
 * dbo.CostCenter, which the CostCenter entity uses with the same key name.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class WfCostCenterConfig : IEntityTypeConfiguration<WfCostCenter>
    {
        public void Configure(EntityTypeBuilder<WfCostCenter> builder)
        {
            builder.HasKey(e => e.CostCenterCode);

            builder.ToTable("WF_CostCenter", "dbo");
        }
    }
}
