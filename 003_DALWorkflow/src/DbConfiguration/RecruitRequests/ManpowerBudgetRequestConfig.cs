using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class ManpowerBudgetRequestConfig : IEntityTypeConfiguration<WF_ManpowerBudgetRequest>
    {
        public void Configure(EntityTypeBuilder<WF_ManpowerBudgetRequest> builder)
        {
            builder.HasKey(e => e.MasterRequestCode);
            // The row shares the code of its master request, so the key is never generated here.
            builder.Property(e => e.MasterRequestCode).ValueGeneratedNever();

            builder.ToTable("WF_ManpowerBudgetRequest", "dbo");
        }
    }
}
