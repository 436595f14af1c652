namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class Wf_ChangeDayoffRequest
    {
        public long ChangeDayoffRequestId { get; set; }
    }
}
