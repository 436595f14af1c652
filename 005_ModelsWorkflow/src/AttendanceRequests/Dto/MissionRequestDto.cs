/*
 * Holds one mission request as settable properties with no checks: its place, employee, audit
 * fields, two permission slots and a vacation date range. Any slot may be left empty, since its
 * dates and times are nullable.
 */
using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A mission request: its permissions (departure, return) or its vacation days.
    /// </summary>
    public class MissionRequestDto
    {
        public long? MissionRequestId { get; set; }
        public int MissionPlaceCode { get; set; }
        public int EmployeeId { get; set; }
        public string Comment { get; set; }
        public int AddBy { get; set; }
        public DateTime AddDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public DateTime? PermissionsDate { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public int? ComeLateOrOutEarly { get; set; }
        public bool IsNextDay { get; set; }
        public int TotalMinutes { get; set; }
        /// <summary>
        /// The second permission slot repeats the first slot's fields, each with a 2 suffix.
        /// </summary>
        public DateTime? PermissionsDate2 { get; set; }
        public TimeSpan? TimeFrom2 { get; set; }
        public TimeSpan? TimeTo2 { get; set; }
        public int? ComeLateOrOutEarly2 { get; set; }
        public bool IsNextDay2 { get; set; }
        public int TotalMinutes2 { get; set; }
        /// <summary>
        /// The two ends of the vacation range are both nullable, and nothing here checks one
        /// against the other.
        /// </summary>
        public DateTime? VacFromDate { get; set; }
        public DateTime? VacToDate { get; set; }
    }
}
