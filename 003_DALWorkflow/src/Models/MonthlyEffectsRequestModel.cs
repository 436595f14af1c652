/*
 * Carries one monthly effect as a payroll transaction: the employee, the date, the band and
 * calculation, the amount and currency, the cost center, and the year and period it lands in.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A monthly effect, time sheet or bonus request posted to payroll as a transaction.
    /// </summary>
    public class MonthlyEffectsRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public int? BandCode { get; set; }
        public byte? CalculatedByCode { get; set; }
        /// <summary>
        /// Amount, CurrencyCode, PYear and Period are non-nullable, so a model left unset carries 0
        /// for each rather than null.
        /// </summary>
        public double Amount { get; set; }
        public string CostCenter { get; set; }
        public bool IsFixedType { get; set; }
        public bool IsFromAppraisal { get; set; }
        public byte? ClosingNumber { get; set; }
        public byte CurrencyCode { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public string Notes { get; set; }
        public DateTime? MDT { get; set; }
    }
}
