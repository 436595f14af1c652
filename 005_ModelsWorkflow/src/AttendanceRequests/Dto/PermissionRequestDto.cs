/*
 * Holds a time permission request as one settable object: employee and type, the date and time
 * window, approval bytes, audit fields, payroll year and period, and flags for where it came from.
 * TimeFromFormatted and TimeToFormatted are read-only and are computed from TimeFrom and TimeTo on
 * each read, so they always match them.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A time permission request: the employee leaves for part of a day (TimeFrom to TimeTo on PermissionsDate).
    /// </summary>
    public class PermissionRequestDto
    {
        public long? PermissionRequestId { get; set; }
        public int EmployeeId { get; set; }
        /// <summary>
        /// A list of employee codes beside the single EmployeeId; it is a reference type and stays
        /// null unless it is set.
        /// </summary>
        public List<int> EmployeeCodesList { get; set; }
        public int TimePermissionCode { get; set; }
        public int ComeLateOrOutEarly { get; set; }
        public DateTime PermissionsDate { get; set; }
        public string PermissionsDateHijri { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        /// <summary>
        /// The hh specifier prints only the hours part of the TimeSpan, 0 to 23, with a leading
        /// zero. 8:05 gives 08:05, and 1 day 2:30 gives 02:30 because the day is dropped.
        /// </summary>
        public string TimeFromFormatted => TimeFrom.ToString(@"hh\:mm");
        public string TimeToFormatted => TimeTo.ToString(@"hh\:mm");
        public bool IsNextDay { get; set; }
        public int TotalMinutes { get; set; }
        public string Reason { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public DateTime AddDate { get; set; }
        public string AddDateHijri { get; set; }
        public int AddBy { get; set; }
        public int? LastChangeBy { get; set; }
        public DateTime? ChangeDate { get; set; }
        public bool? Closed { get; set; }
        public int MainType { get; set; }
        public long? CancelRequestNumber { get; set; }
        public int TrackCode { get; set; }
        public string AttachementFilePath { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public int? MissionPlaceCode { get; set; }
        public int? DirectionCode { get; set; }
        public bool IsSynced { get; set; }
        public bool IsMissionRequest { get; set; }
        public bool EditFromSig { get; set; }
        public bool IsFromMobile { get; set; }
    }
}
