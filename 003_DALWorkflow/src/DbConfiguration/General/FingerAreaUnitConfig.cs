/*
 * Maps FingerAreaUnit to dbo.FingerAreaUnits with FingerAreaUnitCode as primary key. Every other
 * setting is left to conventions.
 */
using DAL.Workflow.Entities.General;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.General
{
    public class FingerAreaUnitConfig : IEntityTypeConfiguration<FingerAreaUnit>
    {
        public void Configure(EntityTypeBuilder<FingerAreaUnit> builder)
        {
            builder.HasKey(e => e.FingerAreaUnitCode);

            builder.ToTable("FingerAreaUnits", "dbo");
        }
    }
}
