/*
 * Maps CircularsDecisionType to dbo.CircularsDecisionTypes keyed by CircularsDecisionTypeCode.
 * Like CircularsDecision, it owns an Audit value whose mapping comes from
 * CreateModifyConfig.Configure.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class CircularsDecisionTypeConfig : IEntityTypeConfiguration<CircularsDecisionType>
    {
        public void Configure(EntityTypeBuilder<CircularsDecisionType> builder)
        {
            builder.HasKey(e => e.CircularsDecisionTypeCode);

            builder.ToTable("CircularsDecisionTypes", "dbo");

            builder.OwnsOne(e => e.Audit, CreateModifyConfig.Configure);
        }
    }
}
