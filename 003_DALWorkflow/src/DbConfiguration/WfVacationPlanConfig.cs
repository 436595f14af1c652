/*
 * Maps WfVacationPlan to dbo.WfVacationPlans, using VacationPlanCode as primary key; nothing else
 * is configured.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class WfVacationPlanConfig : IEntityTypeConfiguration<WfVacationPlan>
    {
        public void Configure(EntityTypeBuilder<WfVacationPlan> builder)
        {
            builder.HasKey(e => e.VacationPlanCode);

            builder.ToTable("WfVacationPlans", "dbo");
        }
    }
}
