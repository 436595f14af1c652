/*
 * Maps TimeAttendance to dbo.TimeAttendance with a composite key of EmployeeCode and
 * AttendanceDate, so an employee has at most one row per AttendanceDate value.
 */
using DAL.Workflow.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.Workflow.DbConfiguration
{
    public class TimeAttendanceConfig : IEntityTypeConfiguration<TimeAttendance>
    {
        public void Configure(EntityTypeBuilder<TimeAttendance> builder)
        {
            builder.HasKey(e => new { e.EmployeeCode, e.AttendanceDate });

            builder.ToTable("TimeAttendance", "dbo");
        }
    }
}
