/*
 * Declares HRStatus with an int code, while Employee.HRStatusCode is a byte?.
 */
namespace DAL.Workflow.Entities
{
    public class HRStatus
    {
        public int HRStatusCode { get; set; }
    }
}
