/*
 * Declares PromotionRequestCondition, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class PromotionRequestCondition
    {
        public int PromotionRequestConditionCode { get; set; }
    }
}
