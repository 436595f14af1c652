/*
 * Pairs the old hiring, resignation and contract values with the new ones in a single row.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A payroll Rehire row: the employee's previous hiring, resignation and contract data.
    /// </summary>
    public class RehireModel
    {
        /// <summary>
        /// Serial is an int here, unlike the double Serial of the promotion and vacation models.
        /// </summary>
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        /// <summary>
        /// Every date here is nullable and may be absent, so readers must check HasValue before
        /// use.
        /// </summary>
        public DateTime? AddDate { get; set; }
        public DateTime? OldHiringDate { get; set; }
        public DateTime? OldResignationDate { get; set; }
        public int? OldResignationCode { get; set; }
        public string OldResignationComment { get; set; }
        public DateTime? OldContractDate { get; set; }
        public DateTime? OldContractExpireDate { get; set; }
        public DateTime? NewHiringDate { get; set; }
        public DateTime? NewContractDate { get; set; }
        public DateTime? NewContractExpireDate { get; set; }
        public string RehireReason { get; set; }
        public DateTime? MDT { get; set; }
    }
}
