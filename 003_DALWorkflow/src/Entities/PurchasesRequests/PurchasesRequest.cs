/*
 * Declares PurchasesRequest, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.PurchasesRequests
{
    public class PurchasesRequest
    {
        public int PurchasesRequestCode { get; set; }
    }
}
