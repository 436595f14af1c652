/*
 * Final signature step on an overtime request: signing user, turn, approval value and status,
 * comment, signature date and time with Hijri date, step number, and total, morning and evening
 * actual minutes.
 */
using System;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class OverTimeRequestFinalSignature
    {
        public long OverTimeRequestFinalSignatureId { get; set; }
        public long OverTimeRequestId { get; set; }
        public OverTimeRequest OverTimeRequestCodeNavigation { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public WfRequestStatus WfRequestStatus { get; set; }
        public int UserId { get; set; }
        public SecurityUser UserCodeNavigation { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public TimeSpan? SignatureTime { get; set; }
        public double? ActualMinutes { get; set; }
        public double? ActualMinutesEvening { get; set; }
        public double? ActualMinutesMorning { get; set; }
        public int StepNumber { get; set; }
        /// <summary>
        /// ChangedBy, ChangeDate and OldUserCode are nullable, so a row may carry none of them.
        /// </summary>
        public int? ChangedBy { get; set; }
        public DateTime? ChangeDate { get; set; }
        public int? OldUserCode { get; set; }
    }
}
