/*
 * Declares LoanRequestSplitDetail, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class LoanRequestSplitDetail
    {
        public int LoanRequestSplitDetailCode { get; set; }
    }
}
