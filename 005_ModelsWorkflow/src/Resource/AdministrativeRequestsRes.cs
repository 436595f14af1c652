/*
 * Exposes fixed English messages as read-only static properties, and each read returns the same
 * literal; the ones holding {0} are composite format strings that need string.Format with a value,
 * or the placeholder shows as is.
 */
namespace Models.Workflow.Resource
{
    /// <summary>
    /// The messages of the administrative requests (resignation).
    /// </summary>
    public static class AdministrativeRequestsRes
    {
        public static string DisclaimerTrackCodeRequired => "No disclaimer track is set for the employee.";
        public static string MsgEmployeeHaveOverlappedRequests => "The employee already has a resignation request on this date.";
        public static string MsgEmployeeHaveResignationRequests => "The employee already has a pending resignation request, or one made this month.";
        /// <summary>
        /// {0} takes the least number of days before the resignation date.
        /// </summary>
        public static string MsgResignationDateShouldBeBeforDays => "The resignation must be filed at least {0} days before its date.";
        public static string TrackCodeNotValidWithResidenceType => "The track is not the one set for the employee and this residence type.";
        public static string MsgFeeRequired => "The fee {0} is required.";
        /// <summary>
        /// ValidLabel and ExpiredLael are short labels, not messages.
        /// </summary>
        public static string ValidLabel => "Valid";
        public static string ExpiredLael => "Expired";
    }
}
