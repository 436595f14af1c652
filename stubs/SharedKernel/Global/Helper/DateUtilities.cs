// Stands in for the maker's SharedKernel.Global.Helper.DateUtilities: converts a date to its Hijri
// date as text yyyy/MM/dd (the same conversion as SyncWithPayRollRepo's own ConvertDateToHijri),
// optionally shifted by whole days.
using System;
using System.Globalization;

namespace SharedKernel.Global.Helper
{
    public static class DateUtilities
    {
        public static string ConvertDateToHijri(DateTime dateTime, int hijriDateDifference = 0)
        {
            DateTimeFormatInfo format = new CultureInfo("ar-sa", false).DateTimeFormat;
            format.Calendar = new HijriCalendar();
            format.ShortDatePattern = "dd/MM/yyyy";
            string date = dateTime.Date.AddDays(hijriDateDifference).ToString("d", format);
            return date.Substring(6, 4) + "/" + date.Substring(3, 2) + "/" + date.Substring(0, 2);
        }
    }
}
