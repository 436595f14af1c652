using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A final-approval signature of an overtime request: the signer's decision, comment and actual
    /// minutes, and, from the signing screen, the request's cost centre, effect, balance days and
    /// attendance window.
    /// </summary>
    public class OverTimeRequestFinalSignatureDto
    {
        public long? OverTimeRequestFinalSignatureId { get; set; }
        public long OverTimeRequestId { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public int UserId { get; set; }
        public int StepNumber { get; set; }
        public string SignatureComment { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureTime { get; set; }
        public double? ActualMinutes { get; set; }
        public double? ActualMinutesEvening { get; set; }
        public double? ActualMinutesMorning { get; set; }
        public bool FromSaveIndex { get; set; }
        public string CostCenter { get; set; }
        public byte? OvertimeEffectCode { get; set; }
        public double? BalanceDaysCount { get; set; }
        public int OvertimeTypeCode { get; set; }
        public string OverTimeFromAttandance { get; set; }
        public string OverTimeToAttandance { get; set; }
    }
}
