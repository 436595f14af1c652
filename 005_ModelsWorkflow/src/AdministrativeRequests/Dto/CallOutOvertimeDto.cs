namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A call-out: a check-in and check-out punch pair of one day outside the shift.
    /// </summary>
    public class CallOutOvertimeDto
    {
        public long CallOutId { get; set; }
        public long? TimeCheckInPureDataId { get; set; }
        public long? TimeCheckOutPureDataId { get; set; }
        public string TimeIn { get; set; }
        public string TimeOut { get; set; }
    }
}
