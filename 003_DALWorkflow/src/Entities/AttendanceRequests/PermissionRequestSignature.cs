/*
 * One approver row per step of a permission request, joined by the 64-bit PermissionRequestId. It
 * holds the user with navigation, user type, step number, integer turn and approval byte.
 */
namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class PermissionRequestSignature
    {
        public long PermissionRequestSignatureId { get; set; }
        public long PermissionRequestId { get; set; }
        public int UserId { get; set; }
        public SecurityUser UserCodeNavigation { get; set; }
        public int UserTypeCode { get; set; }
        public int StepNumber { get; set; }
        public int Turn { get; set; }
        public byte Approved { get; set; }
    }
}
