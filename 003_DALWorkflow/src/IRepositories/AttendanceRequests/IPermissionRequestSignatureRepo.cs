/*
 * Declares one lookup from a permission request id to a signature id used for first-sign
 * notification.
 */
namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface IPermissionRequestSignatureRepo
    {
        long GetSignatureIdForNotificationFirstSign(long permissionRequestId);
    }
}
