using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// The times a late-arrival or early-leave permission covers, from the day's attendance.
    /// </summary>
    public class PermissionFromToTimeAttendanceDto
    {
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
    }
}
