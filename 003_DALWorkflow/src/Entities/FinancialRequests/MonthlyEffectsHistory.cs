/*
 * Declares MonthlyEffectsHistory, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class MonthlyEffectsHistory
    {
        public int MonthlyEffectsHistoryCode { get; set; }
    }
}
