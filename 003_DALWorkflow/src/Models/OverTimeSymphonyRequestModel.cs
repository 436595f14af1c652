/*
 * Holds an overtime request from WF_OverTimeSymphonyRequest. It keeps the core fields of
 * OverTimeRequestModel, but its times are only TimeSpans, and it has no signer slots, payroll
 * period, vacation or MDT fields.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// An overtime request as read from WF_OverTimeSymphonyRequest.
    /// </summary>
    public class OverTimeSymphonyRequestModel
    {
        public long OverTimeRequestId { get; set; }
        /// <summary>
        /// EmployeeId is a nullable int here, unlike EmployeeCode in OverTimeRequestModel, so
        /// copying between the two must handle null.
        /// </summary>
        public int? EmployeeId { get; set; }
        public DateTime RecordAddDate { get; set; }
        public byte? DepartmentApproval { get; set; }
        public DateTime? HRApprovalDate { get; set; }
        public string HRApprovalComment { get; set; }
        public byte? RequesStatus { get; set; }
        public string RequestReason { get; set; }
        public DateTime RequestDate { get; set; }
        public int? MinutesCount { get; set; }
        public DateTime? RecordChangeDate { get; set; }
        public string RequestDateHijri { get; set; }
        /// <summary>
        /// TimeFrom and TimeTo are TimeSpans here, where OverTimeRequestModel uses the same names
        /// for strings.
        /// </summary>
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public int? OvertimeTypeCode { get; set; }
        public double? MinutesCountAfterFactor { get; set; }
        public double? Cost { get; set; }
        public double? HoursCountAfterFactor { get; set; }
        public string SectionCode { get; set; }
        public string SectionCodeRequest { get; set; }
    }
}
