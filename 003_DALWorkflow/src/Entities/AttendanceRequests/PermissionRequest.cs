namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class PermissionRequest
    {
        public long PermissionRequestId { get; set; }
    }
}
