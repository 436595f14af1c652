/*
 * Entity whose only member is its 64-bit key, FingerPrintRequestSignatureId.
 */
namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class FingerPrintRequestSignature
    {
        public long FingerPrintRequestSignatureId { get; set; }
    }
}
