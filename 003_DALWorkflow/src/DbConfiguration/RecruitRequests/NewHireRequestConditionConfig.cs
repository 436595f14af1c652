/*
 * Maps WF_NewHireRequestCondition to dbo.WfNewHireRequestConditions with a single
 * NewHireRequestConditionCode key. The new-job request conditions, by contrast, use a composite
 * key.
 */
using DAL.Workflow.Entities.RecruitRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.RecruitRequests
{
    public class NewHireRequestConditionConfig : IEntityTypeConfiguration<WF_NewHireRequestCondition>
    {
        public void Configure(EntityTypeBuilder<WF_NewHireRequestCondition> builder)
        {
            builder.HasKey(e => e.NewHireRequestConditionCode);

            builder.ToTable("WfNewHireRequestConditions", "dbo");
        }
    }
}
