using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A request awaiting a signer's final approval, as the bulk overtime calculation starts from:
    /// the signature, the request's employee (named in the asked language), day, times, type and
    /// minutes.
    /// </summary>
    public class OverTimeRequestCalculateEmpOvertimeModel
    {
        public long OverTimeRequestFinalSignatureId { get; set; }
        public long OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public DateTime RequestDate { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public double MinutesCount { get; set; }
        public int OvertimeTypeCode { get; set; }
        public int DependOn { get; set; }
        public byte? OvertimeEffectCode { get; set; }
        public string CostCenter { get; set; }
        public double? ActualMinutes { get; set; }
        public double? ActualMinutesMorning { get; set; }
        public double? ActualMinutesEvening { get; set; }
    }
}
