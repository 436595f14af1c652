using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// An employee's attendance on a day as the overtime final approval reads it: the clock-in and
    /// clock-out ("HH:mm"), the minutes worked, the shift and its times, and the overtime after the
    /// shift (from the shift end, or for a flexible shift the minutes beyond its hours, to the
    /// clock-out).
    /// </summary>
    public class EmployeeOverTimeAttandace
    {
        public int EmployeeCode { get; set; }
        public DateTime AttendanceDate { get; set; }
        public string AcTimeIn { get; set; }
        public string AcTimeOut { get; set; }
        public double WorkMinutes { get; set; }
        public int ShiftCode { get; set; }
        public string ShiftTimeFrom { get; set; }
        public string ShiftTimeTo { get; set; }
        public double ShiftWorkingHours { get; set; }
        public bool ShifFlexible { get; set; }
        public bool IgnoreMinutesBeforeTimeIn { get; set; }
        public string overTimeFrom { get; set; }
        public string overTimeTo { get; set; }
        public double overMinutes { get; set; }
    }
}
