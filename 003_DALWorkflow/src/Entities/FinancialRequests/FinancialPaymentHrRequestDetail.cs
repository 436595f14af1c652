/*
 * Declares FinancialPaymentHrRequestDetail, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class FinancialPaymentHrRequestDetail
    {
        public int FinancialPaymentHrRequestDetailCode { get; set; }
    }
}
