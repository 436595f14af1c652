/*
 * Declares StoreTransactionRequest, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.InventoryRequests
{
    public class StoreTransactionRequest
    {
        public int StoreTransactionRequestCode { get; set; }
    }
}
