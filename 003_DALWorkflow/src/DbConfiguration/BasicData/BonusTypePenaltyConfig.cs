/*
 * Maps BonusTypePenalty to dbo.BonusTypePenalties with BonusTypePenaltyCode as its single key
 * column and no navigations.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class BonusTypePenaltyConfig : IEntityTypeConfiguration<BonusTypePenalty>
    {
        public void Configure(EntityTypeBuilder<BonusTypePenalty> builder)
        {
            builder.HasKey(e => e.BonusTypePenaltyCode);

            builder.ToTable("BonusTypePenalties", "dbo");
        }
    }
}
