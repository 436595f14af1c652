/*
 * Entity whose only member is its integer key, FingerPrintRequestPositionTaskCode.
 */
namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class FingerPrintRequestPositionTask
    {
        public int FingerPrintRequestPositionTaskCode { get; set; }
    }
}
