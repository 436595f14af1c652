using System;

namespace Models.Workflow.AttendanceSheet.Dto
{
    /// <summary>
    /// An employee's attendance on one day: the shift and the clock-in and clock-out.
    /// </summary>
    public class TimeAttendanceDto
    {
        public DateTime AttendanceDate { get; set; }
        public string ShiftTimeFrom { get; set; }
        public string ShiftTimeTo { get; set; }
        public string AcTimeIn { get; set; }
        public string AcTimeOut { get; set; }
    }
}
