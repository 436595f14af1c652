namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class WF_ChangeDayoffRequestSignature
    {
        public long ChangeDayoffRequestSignatureId { get; set; }
    }
}
