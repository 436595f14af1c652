/*
 * Maps FingerAreaRegionPoint to the singular table dbo.FingerAreaRegionPoint keyed by
 * FingerAreaRegionPointCode. No relationship to its region is configured here.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class FingerAreaRegionPointConfig : IEntityTypeConfiguration<FingerAreaRegionPoint>
    {
        public void Configure(EntityTypeBuilder<FingerAreaRegionPoint> builder)
        {
            builder.HasKey(e => e.FingerAreaRegionPointCode);

            builder.ToTable("FingerAreaRegionPoint", "dbo");
        }
    }
}
