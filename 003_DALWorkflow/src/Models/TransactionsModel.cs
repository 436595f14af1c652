/*
 * One money line with its year, period, band, amount and link fields, shared by the three payroll
 * transaction tables.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A payroll money transaction (Transactions, WebTransactions or FixedTransaction).
    /// </summary>
    public class TransactionsModel
    {
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public short? PYear { get; set; }
        public byte? Period { get; set; }
        /// <summary>
        /// Amount and CurrencyAmount are separate nullable values beside CurrencyCode; nothing here
        /// converts one into the other.
        /// </summary>
        public double? Amount { get; set; }
        public double? CurrencyAmount { get; set; }
        public int? CurrencyCode { get; set; }
        public int? BandCode { get; set; }
        public byte? PayWay { get; set; }
        /// <summary>
        /// LinkSerial is an int? while WebLinkSerial is a long?, so the two cannot be assumed to
        /// share a range.
        /// </summary>
        public int? LinkSerial { get; set; }
        public byte? LinkType { get; set; }
        public DateTime? TransactionDate { get; set; }
        public string Comment { get; set; }
        public string AddBy { get; set; }
        public byte? CalculateType { get; set; }
        public DateTime? MDT { get; set; }
        public long? WebLinkSerial { get; set; }
        public string SpecialCostCenter { get; set; }
        public byte? CalculateNumber { get; set; }
    }
}
