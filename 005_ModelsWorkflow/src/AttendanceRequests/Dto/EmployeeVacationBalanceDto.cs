namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// An employee's vacation balances before (current) and after (estimated) the request.
    /// </summary>
    public class EmployeeVacationBalanceDto
    {
        public double Anual { get; set; }
        public double DayOff { get; set; }
        public double Other { get; set; }
        public double Holiday { get; set; }
        public double AnualAfter { get; set; }
        public double DayOffAfter { get; set; }
        public double OtherAfter { get; set; }
        public double HolidayAfter { get; set; }
        public bool ShowEstimatedBalance { get; set; }
    }
}
