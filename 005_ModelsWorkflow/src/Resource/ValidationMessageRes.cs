/*
 * Holds fixed English validation texts as static read-only properties; three of them are format
 * strings whose placeholders must be filled before display.
 */
namespace Models.Workflow.Resource
{
    /// <summary>
    /// Validation messages shown to the user.
    /// </summary>
    public static class ValidationMessageRes
    {
        public static string MsgRequestNotExist => "The requested record does not exist.";
        public static string MsgEmployeeInTrackNotFound => "No employee was found for the track step {0}.";
        /// <summary>
        /// {0} takes the user's name and {1} the track step, so the arguments must be passed in
        /// that order: the arguments ("admin", 2) give "The user admin of the track step 2 is not
        /// active."
        /// </summary>
        public static string MsgUserNotActive => "The user {0} of the track step {1} is not active.";
        /// <summary>
        /// Same argument order as MsgUserNotActive, with the delegate in {0}.
        /// </summary>
        public static string MsgUserDelegatorNotActive => "The delegate {0} of the track step {1} is not active.";
        public static string CommentRequired => "The comment is required.";
        public static string PaymentNumberRequired => "The payment number is required.";
        public static string MsgHavePendingRequest => "The employee already has a pending request of this type.";
        public static string MsgRequestUnderProcessing => "The request is being processed and can no longer be changed.";
        public static string MsgGeneralError => "An error occurred; the operation was not completed.";
        public static string NoCheckInRecordForTodayLabel => "There is no check-in record for this day.";
        public static string NoCheckOutRecordForTodayLabel => "There is no check-out record for this day.";
        public static string MsgOvertimeAttandanceNotVaild => "the attendance is not valid for the day";
    }
}
