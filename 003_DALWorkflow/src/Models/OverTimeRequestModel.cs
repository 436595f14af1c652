/*
 * Carries one overtime request with its whole trail: who asked and when, the minutes and times,
 * status, step and track, HR and department approval, two signer slots, and the payroll period. It
 * also holds the figures after the factor, the cost, the section, any vacation the overtime turns
 * into, and the ids of the check-in and check-out records. Nothing here computes or checks these
 * values.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// An overtime request as read from the branch and written to payroll OverTimeRequests.
    /// </summary>
    public class OverTimeRequestModel
    {
        public int Serial { get; set; }
        public long OverTimeRequestId { get; set; }
        public int? WebLinkSerial { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime? RequestDateTo { get; set; }
        public string RequestDateHijri { get; set; }
        public string RequestReason { get; set; }
        public int? MinutesCount { get; set; }
        /// <summary>
        /// The property name is spelled RequesStatus, and the other overtime models in this
        /// document use the same spelling.
        /// </summary>
        public byte? RequesStatus { get; set; }
        public int? StepNumber { get; set; }
        public int? TrackCode { get; set; }
        public int? RecordAddBy { get; set; }
        public DateTime RecordAddDate { get; set; }
        public int? RecordLastChangeBy { get; set; }
        public DateTime? RecordChangeDate { get; set; }
        public string AddDateHijri { get; set; }
        public byte? DepartmentApproval { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalComment { get; set; }
        /// <summary>
        /// Approved1 and Approved2 are two fixed signer slots. Each has a nullable byte decision,
        /// the signer's name, the date and its Hijri string, and a comment.
        /// </summary>
        public byte? Approved1 { get; set; }
        public string Approved1UserFullName { get; set; }
        public DateTime? Approved1Date { get; set; }
        public string Approved1DateHijri { get; set; }
        public string Approved1Comment { get; set; }
        public byte? Approved2 { get; set; }
        public string Approved2UserFullName { get; set; }
        public DateTime? Approved2Date { get; set; }
        public string Approved2DateHijri { get; set; }
        public string Approved2Comment { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        /// <summary>
        /// The times are held twice, as nullable TimeSpans and as strings. Nothing here keeps the
        /// two forms equal, so code that sets one must set the other.
        /// </summary>
        public TimeSpan? TimeSpanFrom { get; set; }
        public TimeSpan? TimeSpanTo { get; set; }
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }
        public int? OvertimeTypeCode { get; set; }
        /// <summary>
        /// MinutesCount is a whole number of minutes, while the AfterFactor values are doubles, so
        /// a factor such as 1.5 on 45 minutes can hold 67.5.
        /// </summary>
        public double? MinutesCountAfterFactor { get; set; }
        public double? Cost { get; set; }
        public double? HoursCountAfterFactor { get; set; }
        public string SectionCode { get; set; }
        public string SectionCodeRequest { get; set; }
        public byte? OvertimeEffectCode { get; set; }
        /// <summary>
        /// The two vacation dates and the vacation code are nullable and stay null unless the
        /// overtime is turned into leave.
        /// </summary>
        public DateTime? VacationDate { get; set; }
        public int? VacationCode { get; set; }
        public DateTime? SecondVacationDate { get; set; }
        /// <summary>
        /// The check-in and check-out record ids are nullable longs, null when no clock record is
        /// linked.
        /// </summary>
        public long? TimeCheckOutPureDataId { get; set; }
        public long? TimeCheckInPureDataId { get; set; }
        public DateTime? MDT { get; set; }
    }
}
