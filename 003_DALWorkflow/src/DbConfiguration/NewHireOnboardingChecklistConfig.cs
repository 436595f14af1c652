/*
 * Maps NewHireOnboardingChecklist to dbo.NewHireOnboardingChecklists with
 * NewHireOnboardingChecklistCode as key. No link to its files is declared here.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class NewHireOnboardingChecklistConfig : IEntityTypeConfiguration<NewHireOnboardingChecklist>
    {
        public void Configure(EntityTypeBuilder<NewHireOnboardingChecklist> builder)
        {
            builder.HasKey(e => e.NewHireOnboardingChecklistCode);

            builder.ToTable("NewHireOnboardingChecklists", "dbo");
        }
    }
}
