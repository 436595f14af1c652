/*
 * Entity whose only member is its 64-bit key, FingerPrintRequestId.
 */
namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class FingerPrintRequest
    {
        public long FingerPrintRequestId { get; set; }
    }
}
