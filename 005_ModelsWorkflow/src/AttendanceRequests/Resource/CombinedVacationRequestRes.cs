/*
 * Gives each combined vacation request check a fixed English message as a read-only static
 * property, so every read returns the same string. Seven messages carry composite format slots,
 * {0} and in one case also {1}, which the caller fills with string.Format before showing them.
 */
namespace Models.Workflow.AttendanceRequests.Resource
{
    /// <summary>
    /// Messages of the combined vacation request rules.
    /// </summary>
    public static class CombinedVacationRequestRes
    {
        /// <summary>
        /// This is a label, not a message like the other properties.
        /// </summary>
        public static string EmployeeCodeLabel => "Employee code";
        public static string MsgCantEditRequestTrackChange => "The request cannot be edited: its track would change.";
        public static string MsgCantOverlappingVacation => "The vacations of the request overlap.";
        /// <summary>
        /// The slot takes a day count: with 30 it reads "The vacation must end at least 30 days
        /// before the residence expires."
        /// </summary>
        public static string MsgMinVacationEndBeforeResidenceExpiryDays => "The vacation must end at least {0} days before the residence expires.";
        public static string ReplacementHaveRequest => "The replacement employee has a vacation request in these days.";
        public static string ReplacementHaveVacation => "The replacement employee is on vacation in these days.";
        public static string MsgEmployeeHaveOverlappedRequests => "The employee already has a vacation request in these days.";
        public static string MsgEmployeeHaveOverlappedLeaveTransaction => "The employee already has a recorded vacation in these days.";
        public static string MsgCanNotAddMultyVacationTypeWithDifferentMonths => "Vacations of several types must fall in one month.";
        public static string MsgToDateBeforeFromDate => "The vacation must end on or after its first day.";
        public static string MsgCommentRequired => "A comment is required for this vacation type.";
        public static string MsgAttachmentRequired => "An attachment is required for this vacation type.";
        public static string MsgReplacementEmployeeRequired => "A replacement employee is required for this vacation type.";
        /// <summary>
        /// The fixed count fills {0}: with 3 it reads "This vacation type is taken for 3 days."
        /// </summary>
        public static string MsgFixedNumberOfDays => "This vacation type is taken for {0} days.";
        public static string MsgHiringFromMonthsNotValid => "This vacation type can be requested only {0} months after hiring.";
        public static string MsgRepeatVacation => "This vacation type cannot be taken again yet.";
        public static string MsgMustRequestBeforeDays => "This vacation type must be requested {0} days before it starts.";
        public static string MsgMaxDaysPerMonth => "This vacation type allows at most {0} days a month.";
        public static string MsgMaxDaysPerWeek => "This vacation type allows at most {0} days a week.";
        /// <summary>
        /// {0} is the vacation length and {1} is the balance: string.Format with 12 and 10 gives
        /// "The vacation (12 days) exceeds the balance (10)."
        /// </summary>
        public static string MsgBalanceNotEnough => "The vacation ({0} days) exceeds the balance ({1}).";
        public static string MsgRequestDateNotValid => "The request must be submitted before the vacation starts.";
        /// <summary>
        /// A single message covers two cases: a signed request, and a request that is not the
        /// user's.
        /// </summary>
        public static string MsgCantEditRequestHaveAction => "The request cannot be edited: it has been signed, or it is not yours.";
    }
}
