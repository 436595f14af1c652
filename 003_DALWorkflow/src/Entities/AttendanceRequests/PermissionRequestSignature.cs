namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class PermissionRequestSignature
    {
        public long PermissionRequestSignatureId { get; set; }
    }
}
