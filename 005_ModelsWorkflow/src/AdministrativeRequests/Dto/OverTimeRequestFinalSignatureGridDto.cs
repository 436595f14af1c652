/*
 * Holds one flattened row per signature for the final-approval grid, joining the signature's own
 * fields (Approved, StepNumber, SignatureComment) with its request's dates, times and minute
 * counts. The type has no behaviour; every value is set by whatever builds the rows.
 */
using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A row of a signer's overtime final-approval list: the signature, its request and the
    /// employee's hours on the page.
    /// </summary>
    public class OverTimeRequestFinalSignatureGridDto
    {
        public long OverTimeRequestId { get; set; }
        public long OverTimeRequestFinalSignatureId { get; set; }
        public byte Approved { get; set; }
        public int EmployeeId { get; set; }
        public int EmployeeCode { get; set; }
        public byte FinalApproval { get; set; }
        public string EmployeeName { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string DepartmentApprovalName { get; set; }
        public string SignatureComment { get; set; }
        public byte DepartmentApproval { get; set; }
        public bool? Closed { get; set; }
        public byte MainType { get; set; }
        /// <summary>
        /// The three minute fields and the two hour fields are nullable and independent, so a null
        /// means not filled rather than zero, and nothing here derives one from another.
        /// </summary>
        public double? ActualMinutes { get; set; }
        public double? ActualMinutesEvening { get; set; }
        public double? ActualMinutesMorning { get; set; }
        /// <summary>
        /// RequestDate is non-nullable and reads as DateTime.MinValue if never assigned, unlike the
        /// nullable RequestDateTo.
        /// </summary>
        public DateTime RequestDate { get; set; }
        public DateTime? RequestDateTo { get; set; }
        public byte? OvertimeEffectCode { get; set; }
        public string CostCenter { get; set; }
        public int StepNumber { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public double? HoursCount { get; set; }
        public string RequestReason { get; set; }
        public double? TotalHours { get; set; }
    }
}
