/*
 * Maps CircularsDecisionFile to dbo.CircularsDecisionFiles keyed by CircularsDecisionFileCode. The
 * link to its decision is declared in CircularsDecisionConfig.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class CircularsDecisionFileConfig : IEntityTypeConfiguration<CircularsDecisionFile>
    {
        public void Configure(EntityTypeBuilder<CircularsDecisionFile> builder)
        {
            builder.HasKey(e => e.CircularsDecisionFileCode);

            builder.ToTable("CircularsDecisionFiles", "dbo");
        }
    }
}
