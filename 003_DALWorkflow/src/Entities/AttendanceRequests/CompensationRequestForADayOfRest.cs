namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class CompensationRequestForADayOfRest
    {
        public long CompensationRequestForADayOfRestId { get; set; }
    }
}
