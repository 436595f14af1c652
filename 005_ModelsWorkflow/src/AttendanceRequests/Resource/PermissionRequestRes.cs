/*
 * Gives each permission request check a fixed English message as a read-only static property, so
 * every read returns the same literal. Five messages hold a {0} slot to fill with string.Format:
 * the same-date overlap, the largest and smallest minute counts, the months after hiring, and the
 * hour limit.
 */
namespace Models.Workflow.AttendanceRequests.Resource
{
    /// <summary>
    /// Messages of the permission request rules.
    /// </summary>
    public static class PermissionRequestRes
    {
        /// <summary>
        /// These two messages differ only in which day they point to: the day after the permission
        /// or the day before it.
        /// </summary>
        public static string MustHaveApprovedVacationAfterPermition => "This permission type needs an approved vacation on the day after the permission.";
        public static string MustHaveApprovedVacationBeforPermition => "This permission type needs an approved vacation on the day before the permission.";
        public static string MsgThisTypeOfPermissionCannotBeSubmittedOnHolidays => "This type of permission cannot be submitted on holidays.";
        public static string PermissionsDateRequired => "The permission date is required.";
        public static string CantAddRequestForEmpNotHaveFingerPrint => "The employee has no fingerprint on the permission day.";
        public static string TrackCodeNotValidWithPermissionType => "The track does not match the permission type.";
        public static string CanNotBreakClockLabel => "This permission type is taken in whole hours.";
        public static string MsgTotalMinutShouldbeMoreThanZero => "The total minutes must be more than zero.";
        /// <summary>
        /// There are two overlap messages. This one fills {0} right after "The employee" and speaks
        /// of the day. The next one has no slot and speaks of the time.
        /// </summary>
        public static string MsgEmployeeHaveOverlappedRequestsInSameDate => "The employee {0} already has a permission request on this day.";
        public static string MsgEmployeeHaveOverlappedRequests => "The employee already has a permission request that overlaps this time.";
        public static string MsgMaxPermissionRequestsPerDay => "The employee has reached the most permission requests of this type for one day.";
        public static string MsgMaxPermissionRequestsPerMonth => "The employee has reached the most permission requests of this type for one month.";
        public static string MsgHaveConflictWithVacation => "The employee has a vacation on the permission day.";
        /// <summary>
        /// With 120 this reads "The permission exceeds the most minutes allowed, 120."
        /// </summary>
        public static string MsgMaxMinutesForPermissionRequest => "The permission exceeds the most minutes allowed, {0}.";
        public static string MsgMinMinutesForPermissionRequest => "The permission is shorter than the fewest minutes allowed, {0}.";
        public static string MsgHiringFromMonthsNotValid => "This permission type can be requested only {0} months after hiring.";
        public static string MsgEmployeeNotHavePermissionBalanceInThisMonth => "The employee has no vacation balance in this month for this permission.";
        public static string MsgReasonRequired => "The reason is required.";
        /// <summary>
        /// The slot takes hours, not minutes: with 4 it reads "A permission cannot exceed 4 hours;
        /// make a vacation request instead."
        /// </summary>
        public static string MsgPermissionHoursIsExceedMaxHourShouldBeMakeVacationRequest => "A permission cannot exceed {0} hours; make a vacation request instead.";
        public static string MsgCantCancelRequestHaveCompensationReq => "The request cannot be cancelled: a compensation request depends on its mission.";
    }
}
