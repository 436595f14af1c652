/*
 * Declares an HR financial payment request keyed by MasterRequestCode, with a string HirarchyCode.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class FinancialPaymentHrRequest
    {
        public int MasterRequestCode { get; set; }
        public string HirarchyCode { get; set; }
    }
}
