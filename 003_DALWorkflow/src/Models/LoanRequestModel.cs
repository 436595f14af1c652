/*
 * Carries one loan request: the employee, the date with its Hijri string, the reason, amount and
 * installments, the request's status, step and track, who added and last changed the record, and
 * the payroll band, calculation, period and year it is charged to.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A loan request written to payroll LoansRequests.
    /// </summary>
    public class LoanRequestModel
    {
        public int Serial { get; set; }
        public int? WebLinkSerial { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public string RequestDateHijri { get; set; }
        public string RequestReason { get; set; }
        /// <summary>
        /// LoanAmount and NumberOfInstallments are both nullable, and no installment size is
        /// derived from them here.
        /// </summary>
        public double? LoanAmount { get; set; }
        public int? NumberOfInstallments { get; set; }
        public byte? RequestStatusCode { get; set; }
        public int? StepNumber { get; set; }
        public int? TrackCode { get; set; }
        public int? RecordAddBy { get; set; }
        public DateTime? RecordAddDate { get; set; }
        public int? RecordLastChangeBy { get; set; }
        public DateTime? RecordChangeDate { get; set; }
        public int? BandCode { get; set; }
        public byte? CalculateNumber { get; set; }
        /// <summary>
        /// IsSplitLoan is a plain bool that defaults to false; this model holds no split parts
        /// itself.
        /// </summary>
        public bool IsSplitLoan { get; set; }
        public byte? StartPeriod { get; set; }
        public short? PYear { get; set; }
        public int? SocialCareTypeCode { get; set; }
        public int LevelCode { get; set; }
        public DateTime? MDT { get; set; }
    }
}
