namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The final-approval screen of an overtime request: the request, the employee's shift and
    /// attendance window, the requested and attended minutes (split into morning and evening for
    /// the combined type), the factors and balance days, and the signature to save.
    /// </summary>
    public class OverTimeFinalSigDetailsDto
    {
        public OverTimeRequestDto OverTimeRequest { get; set; }
        public EmployeeInfoOutPutDto EmployeeInfo { get; set; }
        public string OverTimeDependOnName { get; set; }
        public string OvertimeTypeName { get; set; }
        public string ShiftName { get; set; }
        public string ShiftFromTime { get; set; }
        public string ShiftToTime { get; set; }
        public string OverTimeFromAttandance { get; set; }
        public string OverTimeToAttandance { get; set; }
        public double OverMinutes { get; set; }
        public double OverMinutesEvening { get; set; }
        public double OverMinutesMorning { get; set; }
        public double AttandanceOverMinutesEvening { get; set; }
        public double AttandanceOverMinutesMorning { get; set; }
        public string MsgOverTimeDependOn { get; set; }
        public string DependOnTimeFrom { get; set; }
        public string DependOnTimeTo { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public string ErrorMessage { get; set; }
        public bool CantEdit { get; set; }
        public double Factor { get; set; }
        public double FactorMorning { get; set; }
        public double FactorEvening { get; set; }
        public double BalanceDueDay { get; set; }
        public OverTimeRequestFinalSignatureDto OverTimeRequestFinalSignature { get; set; }
    }
}
