/*
 * Maps CircularsDecision to dbo.CircularsDecisions and wires its relationships. An owned Audit
 * value is set up through the shared CreateModifyConfig.Configure, a lookup to its type goes
 * through CircularsDecisionTypeCode, and two child collections point back through
 * CircularsDecisionCode.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class CircularsDecisionConfig : IEntityTypeConfiguration<CircularsDecision>
    {
        public void Configure(EntityTypeBuilder<CircularsDecision> builder)
        {
            builder.HasKey(e => e.CircularsDecisionCode);

            builder.ToTable("CircularsDecisions", "dbo");

            builder.OwnsOne(e => e.Audit, CreateModifyConfig.Configure);
            // Calling WithMany() with no argument means CircularsDecisionType keeps no collection
            // of decisions; the link is navigable only from the decision side.
            builder.HasOne(e => e.CircularsDecisionTypeNavigation).WithMany().HasForeignKey(e => e.CircularsDecisionTypeCode);
            // WithOne() is empty, so employee rows, and file rows on the next line, reach their
            // decision only through the CircularsDecisionCode value.
            builder.HasMany(e => e.CircularsDecisionEmployeesNavigations).WithOne().HasForeignKey(e => e.CircularsDecisionCode);
            builder.HasMany(e => e.CircularsDecisionFilesNavigations).WithOne().HasForeignKey(e => e.CircularsDecisionCode);
        }
    }
}
