/*
 * Maps CircularsDecisionEmployee to dbo.CircularsDecisionEmployees with its own key. Its foreign
 * key to the decision is configured from the CircularsDecision side.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class CircularsDecisionEmployeeConfig : IEntityTypeConfiguration<CircularsDecisionEmployee>
    {
        public void Configure(EntityTypeBuilder<CircularsDecisionEmployee> builder)
        {
            builder.HasKey(e => e.CircularsDecisionEmployeeCode);

            builder.ToTable("CircularsDecisionEmployees", "dbo");
        }
    }
}
