using DAL.Workflow.DbConfiguration;
using Microsoft.EntityFrameworkCore;
using System;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// An employee's attendance on one day: the shift (type and times) and the fingerprint
    /// clock-in and clock-out, as time text (empty when there was none).
    /// </summary>
    [EntityTypeConfiguration(typeof(TimeAttendanceConfig))]
    public class TimeAttendance
    {
        public int EmployeeCode { get; set; }
        public DateTime AttendanceDate { get; set; }
        public string ShiftType { get; set; }
        public string ShiftTimeFrom { get; set; }
        public string ShiftTimeTo { get; set; }
        public string AcTimeIn { get; set; }
        public string AcTimeOut { get; set; }
    }
}
