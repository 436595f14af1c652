/*
 * Entity whose only member is its 64-bit key, CompensationRequestFinalDayRestSignatureId.
 */
namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class CompensationRequestFinalDayRestSignature
    {
        public long CompensationRequestFinalDayRestSignatureId { get; set; }
    }
}
