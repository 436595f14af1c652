/*
 * Declares LoanRequest, keyed by a long LoanRequestId rather than an int.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class LoanRequest
    {
        public long LoanRequestId { get; set; }
    }
}
