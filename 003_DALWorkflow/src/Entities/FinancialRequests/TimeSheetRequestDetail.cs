/*
 * Declares TimeSheetRequestDetail, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class TimeSheetRequestDetail
    {
        public int TimeSheetRequestDetailCode { get; set; }
    }
}
