/*
 * Declares PurchasesRequestDetail, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.PurchasesRequests
{
    public class PurchasesRequestDetail
    {
        public int PurchasesRequestDetailCode { get; set; }
    }
}
