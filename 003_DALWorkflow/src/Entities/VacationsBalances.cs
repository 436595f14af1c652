using DAL.Workflow.DbConfiguration;
using Microsoft.EntityFrameworkCore;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// An employee's vacation balances at the close of one month (PYear, Period), by kind: annual,
    /// day off, holidays and other; P is the balance carried in, Due what the month adds, C what it
    /// consumed, Dis what it discounted, TAnnual the annual total.
    /// </summary>
    [EntityTypeConfiguration(typeof(VacationsBalancesConfig))]
    public class VacationsBalances
    {
        public int EmployeeCode { get; set; }
        public int PYear { get; set; }
        public int Period { get; set; }
        public double? TAnnual { get; set; }
        public double? PAnnual { get; set; }
        public double? DueAnnual { get; set; }
        public double? CAnnual { get; set; }
        public double? DisAnnual { get; set; }
        public double? PDayOff { get; set; }
        public double? DueDayOff { get; set; }
        public double? CDayOff { get; set; }
        public double? DisDayOff { get; set; }
        public double? PHolidays { get; set; }
        public double? POther { get; set; }
        public double? DueOther { get; set; }
        public double? COther { get; set; }
        public double? DisOther { get; set; }
    }
}
