namespace DAL.Workflow.Entities.BasicData
{
    public class LoanType
    {
        public int LoanTypeCode { get; set; }
    }
}
