/*
 * Declares StoreTransactionRequestsDetails, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.InventoryRequests
{
    public class StoreTransactionRequestsDetails
    {
        public int StoreTransactionRequestsDetailCode { get; set; }
    }
}
