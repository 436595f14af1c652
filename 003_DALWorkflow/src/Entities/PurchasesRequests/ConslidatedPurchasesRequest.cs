/*
 * Declares ConslidatedPurchasesRequest, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.PurchasesRequests
{
    public class ConslidatedPurchasesRequest
    {
        public int ConslidatedPurchasesRequestCode { get; set; }
    }
}
