/*
 * Declares Currency, keyed by a byte CurrencyCode of the same width as
 * CurrenciesRate.CurrencyCode.
 */
namespace DAL.Workflow.Entities
{
    public class Currency
    {
        public byte CurrencyCode { get; set; }
    }
}
