/*
 * Maps FingerAreaPoint to dbo.FingerAreaPoints with FingerAreaPointCode as primary key. Every
 * other setting is left to conventions.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class FingerAreaPointConfig : IEntityTypeConfiguration<FingerAreaPoint>
    {
        public void Configure(EntityTypeBuilder<FingerAreaPoint> builder)
        {
            builder.HasKey(e => e.FingerAreaPointCode);

            builder.ToTable("FingerAreaPoints", "dbo");
        }
    }
}
