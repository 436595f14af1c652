/*
 * Supplies the overtime request messages as static read-only properties, each returning a fixed
 * English string. Several are composite format strings, so callers fill their placeholders with
 * string.Format or an equivalent, and a format call given fewer arguments than placeholders throws
 * a FormatException.
 */
namespace Models.Workflow.AdministrativeRequests.Resource
{
    /// <summary>
    /// Messages of the overtime requests.
    /// </summary>
    public static class OverTimeRequestRes
    {
        public static string OverTimeDateToRequired => "The overtime's to-date is required.";
        /// <summary>
        /// Takes two arguments, the period's start and end; given A and B it reads "The overtime
        /// date must fall in the open period, A to B."
        /// </summary>
        public static string MsgDateOutsideOpenPeriod => "The overtime date must fall in the open period, {0} to {1}.";
        public static string MsgTimeToAfterTimeFrom => "The overtime must end after it starts.";
        public static string MsgMinOverTimeHours => "The overtime must be at least {0} hours.";
        public static string MsgMaxOverTimeHours => "The overtime must not exceed {0} hours.";
        public static string MsgEmployeeHaveOverTimeRequest => "The employee already has an overtime request on {0}.";
        public static string MsgTrackRequired => "No overtime track is set for the employee.";
        public static string MsgUploadEmployeeNotExist => "The employee does not exist.";
        public static string MsgOverTimeTypeNotFound => "No overtime type covers the overtime's time.";
        public static string MsgUploadRowNotValid => "The row is not valid: employee, date, from time and to time are required.";
        public static string MsgEmpDontHaveVacationByTime => "The employee has no vacation by time on the overtime's day.";
        public static string MsgEmpDontHavePermissionsRequest => "The overtime names no permission request.";
        /// <summary>
        /// Ends with a colon and a space, so its formatted result reads as a prefix to another
        /// message, for example "Employee 5: " followed by the row's error.
        /// </summary>
        public static string MsgForEmployee => "Employee {0}: ";
        public static string MsgOvertimeFinalFromTimeAttandanceNotVaild => "The attendance has no check-in or check-out to take the overtime from.";
        public static string MsgActualMinuteValidation => "The actual overtime is less than the minimum hours.";
        public static string OverTimeRequired => "The actual overtime must not exceed {0} hours.";
        public static string OvertimeHoursShouldBeMoreThanOrEqualOverTimeShiftHours => "The actual overtime must be at least the shift's {0} hours.";
    }
}
