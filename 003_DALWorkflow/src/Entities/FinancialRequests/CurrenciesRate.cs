namespace DAL.Workflow.Entities.FinancialRequests
{
    public class CurrenciesRate
    {
        public int CurrenciesRateCode { get; set; }
    }
}
