/*
 * Maps FingerPrintRequestPositionTask to dbo.FingerPrintRequestPositionTasks, keyed by
 * FingerPrintRequestPositionTaskCode alone; no navigations or column renames are declared in this
 * class.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRequests
{
    public class FingerPrintRequestPositionTaskConfig : IEntityTypeConfiguration<FingerPrintRequestPositionTask>
    {
        public void Configure(EntityTypeBuilder<FingerPrintRequestPositionTask> builder)
        {
            builder.HasKey(e => e.FingerPrintRequestPositionTaskCode);

            builder.ToTable("FingerPrintRequestPositionTasks", "dbo");
        }
    }
}
