/*
 * Declares a financial payment request keyed only by MasterRequestCode.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class FinancialPaymentRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
