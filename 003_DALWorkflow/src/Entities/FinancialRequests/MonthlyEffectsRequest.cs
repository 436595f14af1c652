/*
 * Declares a monthly effects request keyed only by MasterRequestCode.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class MonthlyEffectsRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
