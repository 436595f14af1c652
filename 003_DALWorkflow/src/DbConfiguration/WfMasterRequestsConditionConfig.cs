/*
 * Tells EF Core to store WfMasterRequestsCondition in dbo.WfMasterRequestsConditions, keyed by
 * MasterRequestConditionCode, with PositionConditionCode as a foreign key.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfMasterRequestsConditionConfig : IEntityTypeConfiguration<WfMasterRequestsCondition>
    {
        public void Configure(EntityTypeBuilder<WfMasterRequestsCondition> builder)
        {
            builder.HasKey(e => e.MasterRequestConditionCode);

            builder.ToTable("WfMasterRequestsConditions", "dbo");
            // WithMany() names no collection, so the link can be followed only from the
            // condition's navigation.
            builder.HasOne(e => e.PositionConditionCodeNavigaton).WithMany().HasForeignKey(e => e.PositionConditionCode);
        }
    }
}
