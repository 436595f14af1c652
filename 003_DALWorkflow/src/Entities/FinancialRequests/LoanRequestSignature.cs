/*
 * Declares LoanRequestSignature, keyed by a long LoanRequestSignatureId.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class LoanRequestSignature
    {
        public long LoanRequestSignatureId { get; set; }
    }
}
