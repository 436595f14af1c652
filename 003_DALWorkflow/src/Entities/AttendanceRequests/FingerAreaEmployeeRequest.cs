/*
 * Entity whose only member is its integer key, FingerAreaEmployeeRequestCode.
 */
namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class FingerAreaEmployeeRequest
    {
        public int FingerAreaEmployeeRequestCode { get; set; }
    }
}
