/*
 * Maps PositionTasks to dbo.PositionTaskss, keyed by PositionTasksCode. It links each row to a
 * department through DepartmentCode and to a position through the lower-case positionCode
 * property, and neither referenced type gets a back collection.
 */
using DAL.Workflow.Entities.AttendanceRequests;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration.AttendanceRrequests
{
    public class PositionTasksConfig : IEntityTypeConfiguration<PositionTasks>
    {
        public void Configure(EntityTypeBuilder<PositionTasks> builder)
        {
            builder.HasKey(e => e.PositionTasksCode);

            builder.ToTable("PositionTaskss", "dbo");

            builder.HasOne(e => e.DepartmentCodeNavigation).WithMany().HasForeignKey(e => e.DepartmentCode);
            builder.HasOne(e => e.positionCodeNavigation).WithMany().HasForeignKey(e => e.positionCode);
        }
    }
}
