/*
 * Declares PromotionRequest, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class PromotionRequest
    {
        public int PromotionRequestCode { get; set; }
    }
}
