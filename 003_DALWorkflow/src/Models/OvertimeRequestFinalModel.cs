/*
 * Carries a finally approved overtime request. It holds the request's own fields and the actual
 * minutes, split into morning and evening, along with the final minutes after the factor. It also
 * keeps the cost center, any vacation dates, and the balance in days.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A finally approved overtime request with the minutes of its last final signature.
    /// </summary>
    public class OvertimeRequestFinalModel
    {
        public long OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        public DateTime RequestDate { get; set; }
        public int? MinutesCount { get; set; }
        public byte? RequesStatus { get; set; }
        public string RequestDateHijri { get; set; }
        public byte? OvertimeEffectCode { get; set; }
        public DateTime? RecordChangeDate { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string RequestReason { get; set; }
        public int? OvertimeTypeCode { get; set; }
        public double? MinutesCountAfterFactor { get; set; }
        public double? Cost { get; set; }
        /// <summary>
        /// ActualMinutes, ActualMinutesMorning and ActualMinutesEvening are separate nullable
        /// doubles; the model does not check that the parts add up to the total.
        /// </summary>
        public double? ActualMinutes { get; set; }
        public double? ActualMinutesMorning { get; set; }
        public double? ActualMinutesEvening { get; set; }
        /// <summary>
        /// FinalMinutesAfterFactor sits apart from MinutesCountAfterFactor, so the request's figure
        /// and the final signature's figure can differ.
        /// </summary>
        public double? FinalMinutesAfterFactor { get; set; }
        public string CostCenter { get; set; }
        public DateTime? VacationDate { get; set; }
        public int? VacationCode { get; set; }
        public DateTime? SecondVacationDate { get; set; }
        /// <summary>
        /// BalanceDaysCount is nullable, so it is null where the overtime gives no day balance.
        /// </summary>
        public double? BalanceDaysCount { get; set; }
    }
}
