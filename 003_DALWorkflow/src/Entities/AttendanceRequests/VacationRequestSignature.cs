namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class VacationRequestSignature
    {
        public long VacationRequestSignatureId { get; set; }
    }
}
