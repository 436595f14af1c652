/*
 * Declares ConslidatedPurchasesRequestDetail, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.PurchasesRequests
{
    public class ConslidatedPurchasesRequestDetail
    {
        public int ConslidatedPurchasesRequestDetailCode { get; set; }
    }
}
