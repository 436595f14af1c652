/*
 * Declares two queries keyed by a vacation request id: a bool check for a user and a signature id
 * for first-sign notification.
 */
namespace DAL.Workflow.IRepositories.AttendanceRequests
{
    public interface ICombinedVacationsRequestSignatureRepo
    {
        bool CheckIsReplacementEmployee(int userId, long vacationRequestId);
        long GetSignatureIdForNotificationFirstSign(long vacationRequestId);
    }
}
