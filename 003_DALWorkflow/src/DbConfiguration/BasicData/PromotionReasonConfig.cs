/*
 * Maps the PromotionReasons entity to the dbo.PromotionReasones table, spelled as written, using
 * PromotionReasonCode as its single-column primary key.
 */
using DAL.Workflow.Entities.BasicData;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.BasicData
{
    public class PromotionReasonConfig : IEntityTypeConfiguration<PromotionReasons>
    {
        public void Configure(EntityTypeBuilder<PromotionReasons> builder)
        {
            builder.HasKey(e => e.PromotionReasonCode);

            builder.ToTable("PromotionReasones", "dbo");
        }
    }
}
