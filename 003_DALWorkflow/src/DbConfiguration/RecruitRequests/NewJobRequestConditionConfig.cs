/*
 * Maps the rows that attach conditions to new-job requests to dbo.WF_NewJobRequestCondition. The
 * pair key means a given condition can be attached to a given request only once.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class NewJobRequestConditionConfig : IEntityTypeConfiguration<WF_NewJobRequestCondition>
    {
        public void Configure(EntityTypeBuilder<WF_NewJobRequestCondition> builder)
        {
            // A link row between a new-job request and a condition.
            builder.HasKey(e => new { e.MasterRequestCode, e.ConditionCode });

            builder.ToTable("WF_NewJobRequestCondition", "dbo");
            // ConditionCode is both part of the key and a foreign key to the condition entity,
            // reached through ConditionCodeNavigation.
            builder.HasOne(e => e.ConditionCodeNavigation).WithMany().HasForeignKey(e => e.ConditionCode);
        }
    }
}
