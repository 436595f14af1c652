/*
 * Holds one payroll TimePermissions row, the target of a permission request; each of the two
 * approval stages keeps a flag, a date and a comment.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A payroll TimePermissions row written from a branch permission request.
    /// </summary>
    public class TimePermissionsModel
    {
        /// <summary>
        /// MySerial is an int and reads 0 when unset.
        /// </summary>
        public int MySerial { get; set; }
        public int EmployeeCode { get; set; }
        public string Reason { get; set; }
        public DateTime PermissionsDate { get; set; }
        /// <summary>
        /// The times are strings here, though PermissionRequestModel keeps them as TimeSpan, so
        /// they must be formatted when copied.
        /// </summary>
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }
        public int? TotalMinutes { get; set; }
        public int? TotalMinutesActual { get; set; }
        public DateTime AddDate { get; set; }
        public DateTime? ChangeDate { get; set; }
        public byte MainType { get; set; }
        public byte? ComeLateOrOutEarly { get; set; }
        public int? TimePermissionCode { get; set; }
        public bool? Closed { get; set; }
        public DateTime? EquivalentDate { get; set; }
        public byte? Approved1 { get; set; }
        public DateTime? Approved1Date { get; set; }
        public string Approved1Comment { get; set; }
        public byte? Approved2 { get; set; }
        public DateTime? Approved2Date { get; set; }
        public string Approved2Comment { get; set; }
        public byte? Status { get; set; }
        public double? CurrentBalance { get; set; }
        public double? NewBalance { get; set; }
        public string PermissionsDateHijri { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        /// <summary>
        /// A byte?, while PermissionRequestModel's InsteadTimeSignCode is an int?, so a code above
        /// 255 does not fit.
        /// </summary>
        public byte? InsteadOfTimeSignCode { get; set; }
        public int? PartCode { get; set; }
        public DateTime? MDT { get; set; }
        /// <summary>
        /// An int?, narrower than the long request ids of the workflow models.
        /// </summary>
        public int? WebLinkSerial { get; set; }
    }
}
