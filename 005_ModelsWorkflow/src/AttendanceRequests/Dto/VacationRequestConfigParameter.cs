namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// The config values that the vacation request rules read once per employee.
    /// </summary>
    public class VacationRequestConfigParameter
    {
        public bool WFWorkByVacationTracks { get; set; }
        public bool WFAllowMultipleVacationRequest { get; set; }
        public bool VacCheckCalculationWays { get; set; }
        public bool WFReplacementApprove { get; set; }
        public bool VacOverlappingVacation { get; set; }
        public int VacBalanceCalcPeriod { get; set; }
        public int MinVacationEndBeforeResidenceExpiryDays { get; set; }
    }
}
