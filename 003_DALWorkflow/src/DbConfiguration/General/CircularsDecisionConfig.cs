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
        }
    }
}
