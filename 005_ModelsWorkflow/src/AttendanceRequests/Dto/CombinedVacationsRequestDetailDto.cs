/*
 * Holds one part's type, span, optional times, mission place and period, with display strings kept
 * next to the codes they describe.
 */
using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// One vacation part of a combined vacation request.
    /// </summary>
    public class CombinedVacationsRequestDetailDto
    {
        public int VacationRequestId { get; set; }
        public byte VacationTypeId { get; set; }
        public string VacationTypeName { get; set; }
        /// <summary>
        /// DaysCount and EffectDaysCount are bytes, so a part holds at most 255 days.
        /// </summary>
        public byte DaysCount { get; set; }
        public byte EffectDaysCount { get; set; }
        /// <summary>
        /// FromDate and ToDate are non-nullable and read as DateTime.MinValue if never set; the
        /// Hijri strings beside them are not derived from them.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string FromDateHijri { get; set; }
        public string ToDateHijri { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public bool ShowVacationTime { get; set; }
        public string MissionPlace { get; set; }
        public int? MissionPlaceCode { get; set; }
        public string MissionPlaceName { get; set; }
        public string MissionPlaceCodeStr { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public string PeriodStr { get; set; }
    }
}
