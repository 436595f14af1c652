/*
 * Maps OnboardingChecklistType to dbo.OnboardingChecklistTypes with OnboardingChecklistTypeCode as
 * primary key. Every other setting is left to conventions.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class OnboardingChecklistTypeConfig : IEntityTypeConfiguration<OnboardingChecklistType>
    {
        public void Configure(EntityTypeBuilder<OnboardingChecklistType> builder)
        {
            builder.HasKey(e => e.OnboardingChecklistTypeCode);

            builder.ToTable("OnboardingChecklistTypes", "dbo");
        }
    }
}
