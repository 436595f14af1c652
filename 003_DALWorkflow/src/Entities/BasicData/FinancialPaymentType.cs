namespace DAL.Workflow.Entities.BasicData
{
    public class FinancialPaymentType
    {
        public int FinancialPaymentTypeCode { get; set; }
    }
}
