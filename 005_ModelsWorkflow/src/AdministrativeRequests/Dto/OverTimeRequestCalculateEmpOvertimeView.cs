using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A request awaiting the signer's final approval, with the overtime its employee attended:
    /// the attendance window, the shift, the over minutes and the actual minutes to sign.
    /// </summary>
    public class OverTimeRequestCalculateEmpOvertimeView
    {
        public long OverTimeRequestFinalSignatureId { get; set; }
        public long? OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public DateTime RequestDate { get; set; }
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        public double MinutesCount { get; set; }
        public int OvertimeTypeCode { get; set; }
        public string OvertimeTypeName { get; set; }
        public int DependOn { get; set; }
        public byte? OvertimeEffectCode { get; set; }
        public string CostCenter { get; set; }
        public double? ActualMinutes { get; set; }
        public double? ActualMinutesMorning { get; set; }
        public double? ActualMinutesEvening { get; set; }
        public double OverMinutes { get; set; }
        public string OverTimeFromAttandance { get; set; }
        public string OverTimeToAttandance { get; set; }
        public string ShiftName { get; set; }
        public string ShiftFromTime { get; set; }
        public string ShiftToTime { get; set; }
    }
}
