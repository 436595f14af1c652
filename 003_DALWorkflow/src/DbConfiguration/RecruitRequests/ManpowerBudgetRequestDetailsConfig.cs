/*
 * Maps WF_ManpowerBudgetRequestDetails to dbo.WF_ManpowerBudgetRequestDetails with its own
 * ManpowerBudgetRequestDetailCode key. The parent budget request, by contrast, is keyed by
 * MasterRequestCode with no generated values.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class ManpowerBudgetRequestDetailsConfig : IEntityTypeConfiguration<WF_ManpowerBudgetRequestDetails>
    {
        public void Configure(EntityTypeBuilder<WF_ManpowerBudgetRequestDetails> builder)
        {
            builder.HasKey(e => e.ManpowerBudgetRequestDetailCode);

            builder.ToTable("WF_ManpowerBudgetRequestDetails", "dbo");
        }
    }
}
