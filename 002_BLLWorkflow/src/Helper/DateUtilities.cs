using System;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Date helpers of the request services: the Hijri date of a day, by the shared kernel's
    /// calendar (yyyy/MM/dd), moved by the given number of days.
    /// </summary>
    public static class DateUtilities
    {
        public static string ConvertDateToHijri(DateTime dateTime, int hijriDateDifference = 0)
        {
            return SharedKernel.Global.Helper.DateUtilities.ConvertDateToHijri(dateTime, hijriDateDifference);
        }

        /// <summary>
        /// The layouts a Hijri date is given in: DateTimeWithSlash is yyyy/MM/dd.
        /// </summary>
        public enum DateFormat
        {
            DateTimeWithSlash
        }

        /// <summary>
        /// The Hijri date of a day in the layout (yyyy/MM/dd for DateTimeWithSlash).
        /// </summary>
        public static string ConvertDateToHijri(DateTime dateTime, DateFormat format)
        {
            return ConvertDateToHijri(dateTime);
        }
    }
}
