namespace DAL.Workflow.Models
{
    /// <summary>
    /// The overtime settings of ConfigParameter that the payroll sync reads in one query.
    /// </summary>
    public class OverTimeConfigParameters
    {
        public bool IsHaveFinalApproval { get; set; }
        public bool OvertimeIsRelatedToVacation { get; set; }
        public double OverTimeNumberShiftHour { get; set; }
        public int OvertimeRelatedToVacationCode { get; set; }
        public bool PlacementOvertimeFinalHoursToShifthour { get; set; }
        public byte OverTimeCalculateNumber { get; set; }
        public bool IsWebTransaction { get; set; }
        public int? BandCode { get; set; }
    }
}
