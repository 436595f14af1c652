/*
 * Holds one permission request for the payroll sync as plain properties; no value is checked or
 * computed here.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A permission request as the payroll sync reads it from WF_PermissionRequest.
    /// </summary>
    public class PermissionRequestModel
    {
        public long PermissionRequestId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime AddDate { get; set; }
        public byte? DepartmentApproval { get; set; }
        public byte? HRApproval { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalComment { get; set; }
        public byte MainType { get; set; }
        public byte? Status { get; set; }
        public long? CancelRequestNumber { get; set; }
        public string Reason { get; set; }
        public DateTime PermissionsDate { get; set; }
        /// <summary>
        /// TimeFrom and TimeTo are times of day only, the day being PermissionsDate; payroll
        /// TimePermissionsModel keeps them as strings, so they must be formatted when copied.
        /// </summary>
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        /// <summary>
        /// Both minute counts are stored rather than derived from TimeFrom and TimeTo, and either
        /// may be null.
        /// </summary>
        public int? TotalMinutes { get; set; }
        public int? TotalMinutesActual { get; set; }
        public DateTime? ChangeDate { get; set; }
        public byte? ComeLateOrOutEarly { get; set; }
        public int? TimePermissionCode { get; set; }
        public bool? Closed { get; set; }
        /// <summary>
        /// The balances before and after the permission as stored; nothing here subtracts one from
        /// the other.
        /// </summary>
        public double? CurrentBalance { get; set; }
        public double? NewBalance { get; set; }
        public string PermissionsDateHijri { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public int? InsteadTimeSignCode { get; set; }
        public int? PartShiftNo { get; set; }
    }
}
