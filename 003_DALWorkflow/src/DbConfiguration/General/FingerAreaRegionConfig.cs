/*
 * Maps FingerAreaRegion to the singular table dbo.FingerAreaRegion, keyed by FingerAreaRegionCode.
 * Every other setting is left to conventions.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class FingerAreaRegionConfig : IEntityTypeConfiguration<FingerAreaRegion>
    {
        public void Configure(EntityTypeBuilder<FingerAreaRegion> builder)
        {
            builder.HasKey(e => e.FingerAreaRegionCode);

            builder.ToTable("FingerAreaRegion", "dbo");
        }
    }
}
