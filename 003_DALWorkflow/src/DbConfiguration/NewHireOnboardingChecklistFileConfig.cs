/*
 * Maps NewHireOnboardingChecklistFile to dbo.NewHireOnboardingChecklistFiles keyed by
 * NewHireOnboardingChecklistFileCode. No foreign keys are set in this class.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class NewHireOnboardingChecklistFileConfig : IEntityTypeConfiguration<NewHireOnboardingChecklistFile>
    {
        public void Configure(EntityTypeBuilder<NewHireOnboardingChecklistFile> builder)
        {
            builder.HasKey(e => e.NewHireOnboardingChecklistFileCode);

            builder.ToTable("NewHireOnboardingChecklistFiles", "dbo");
        }
    }
}
