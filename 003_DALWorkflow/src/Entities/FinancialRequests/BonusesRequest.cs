/*
 * Declares a bonus request keyed by MasterRequestCode, with a decimal amount and an int year and
 * month.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class BonusesRequest
    {
        public int MasterRequestCode { get; set; }
        public decimal BonusAmount { get; set; }
        public int BonusYear { get; set; }
        public int BonusMonth { get; set; }
    }
}
