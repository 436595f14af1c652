namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// An employee's vacation balances by kind.
    /// </summary>
    public class VacationBalanceDetailsDto
    {
        public double Annual { get; set; }
        public double Dayoff { get; set; }
        public double OtherBalance { get; set; }
        public double Holidays { get; set; }
    }
}
