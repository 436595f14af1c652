/*
 * Declares a currency rate for a byte currency code in a given PYear and Period. Rate is an
 * optional double.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class CurrenciesRate
    {
        public int CurrenciesRateCode { get; set; }
        public byte CurrencyCode { get; set; }
        public int PYear { get; set; }
        public int Period { get; set; }
        public double? Rate { get; set; }
    }
}
