using System;

namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class PermissionRequest
    {
        public long PermissionRequestId { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
    }
}
