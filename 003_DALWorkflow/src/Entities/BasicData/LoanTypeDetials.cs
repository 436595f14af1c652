/*
 * Detail row of a loan type, pointing back through LoanTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class LoanTypeDetials
    {
        public int LoanTypeDetialsCode { get; set; }
        public int LoanTypeCode { get; set; }
    }
}
