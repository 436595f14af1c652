namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class VacationRequest
    {
        public long VacationRequestId { get; set; }
    }
}
