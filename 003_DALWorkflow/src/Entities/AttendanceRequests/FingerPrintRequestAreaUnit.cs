/*
 * Entity whose only member is its integer key, FingerPrintRequestAreaUnitCode.
 */
namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class FingerPrintRequestAreaUnit
    {
        public int FingerPrintRequestAreaUnitCode { get; set; }
    }
}
