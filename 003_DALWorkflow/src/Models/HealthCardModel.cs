/*
 * Holds one health card: its number, issue and expiry, issue place and end of training, each date
 * with a Hijri string beside it.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A payroll HealthCard row.
    /// </summary>
    public class HealthCardModel
    {
        public int EmployeeCode { get; set; }
        public string CardNumber { get; set; }
        /// <summary>
        /// Each DateTime is nullable while its Hijri twin is a string, and the model keeps no link
        /// between them.
        /// </summary>
        public DateTime? IssueDate { get; set; }
        public string IssueDateHijri { get; set; }
        public DateTime? ExpireDate { get; set; }
        public string ExpireDateHijri { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? EndTrainingDate { get; set; }
        public string EndTrainingDateHijri { get; set; }
        public DateTime? MDT { get; set; }
    }
}
