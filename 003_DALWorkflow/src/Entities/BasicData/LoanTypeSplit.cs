/*
 * Split row of a loan type, pointing back through LoanTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class LoanTypeSplit
    {
        public int LoanTypeSplitCode { get; set; }
        public int LoanTypeCode { get; set; }
    }
}
