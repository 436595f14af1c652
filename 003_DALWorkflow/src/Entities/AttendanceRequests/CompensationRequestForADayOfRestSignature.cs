/*
 * Entity whose only member is its 64-bit key, CompensationRequestForADayOfRestSignatureId.
 */
namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class CompensationRequestForADayOfRestSignature
    {
        public long CompensationRequestForADayOfRestSignatureId { get; set; }
    }
}
