using System;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Dates as the request services reckon them: Hijri text (the shared kernel's calendar,
    /// yyyy/MM/dd), the payroll period that holds a day, and the year and month of a day in the
    /// calendar the program runs on.
    /// </summary>
    public static class DateUtilities
    {
        /// <summary>The Hijri date (yyyy/MM/dd) of the day, shifted by whole days.</summary>
        public static string ConvertDateToHijri(this DateTime dateTime, int hijriDateDifference = 0)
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

        /// <summary>
        /// The payroll period that holds the day, when periods start on day startPeriod: its first
        /// day, with its last day in toDate (start 26: 10 March lies in 26 February to 25 March).
        /// </summary>
        public static DateTime GetFromToDateByPeriod(DateTime date, int startPeriod, out DateTime toDate)
        {
            DateTime fromDate = new DateTime(date.Year, date.Month, startPeriod);
            if (date.Day < startPeriod)
                fromDate = fromDate.AddMonths(-1);
            toDate = fromDate.AddMonths(1).AddDays(-1);
            return fromDate;
        }

        /// <summary>
        /// The year and month of the day: from its Hijri text (yyyy/MM/dd) on a Hijri program,
        /// else from the Gregorian date.
        /// </summary>
        public static void GetYearMonthFromDate(bool isHijri, DateTime date, string dateHijri, out int year, out int month)
        {
            if (isHijri)
            {
                string hijri = string.IsNullOrEmpty(dateHijri) ? ConvertDateToHijri(date) : dateHijri;
                string[] parts = hijri.Split('/');
                year = Convert.ToInt32(parts[0]);
                month = Convert.ToInt32(parts[1]);
            }
            else
            {
                year = date.Year;
                month = date.Month;
            }
        }
    }
}
