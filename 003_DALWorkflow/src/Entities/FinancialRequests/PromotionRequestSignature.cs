/*
 * Declares PromotionRequestSignature, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class PromotionRequestSignature
    {
        public int PromotionRequestSignatureCode { get; set; }
    }
}
