/*
 * Maps FingerPrintRequestAreaUnit to dbo.FingerPrintRequestAreaUnits with
 * FingerPrintRequestAreaUnitCode as its single key column; other columns follow EF Core
 * conventions.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class FingerPrintRequestAreaUnitConfig : IEntityTypeConfiguration<FingerPrintRequestAreaUnit>
    {
        public void Configure(EntityTypeBuilder<FingerPrintRequestAreaUnit> builder)
        {
            builder.HasKey(e => e.FingerPrintRequestAreaUnitCode);

            builder.ToTable("FingerPrintRequestAreaUnits", "dbo");
        }
    }
}
