/*
 * Maps UserTypeDisclaimerCondition to dbo.UserTypeDisclaimerConditions with
 * UserTypeDisclaimerConditionCode as key. Every other setting is left to conventions.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class UserTypeDisclaimerConditionConfig : IEntityTypeConfiguration<UserTypeDisclaimerCondition>
    {
        public void Configure(EntityTypeBuilder<UserTypeDisclaimerCondition> builder)
        {
            builder.HasKey(e => e.UserTypeDisclaimerConditionCode);

            builder.ToTable("UserTypeDisclaimerConditions", "dbo");
        }
    }
}
