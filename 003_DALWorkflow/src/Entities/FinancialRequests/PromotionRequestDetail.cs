/*
 * Declares PromotionRequestDetail, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class PromotionRequestDetail
    {
        public int PromotionRequestDetailCode { get; set; }
    }
}
