/*
 * A rehire request's contract dates for payroll, each date kept with its Hijri text.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A rehire request as the payroll sync reads it.
    /// </summary>
    public class RehireEmployeeRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public int? ContractCode { get; set; }
        /// <summary>
        /// HiringDate may be null; the contract dates are not nullable and read DateTime.MinValue
        /// when unset.
        /// </summary>
        public DateTime? HiringDate { get; set; }
        public DateTime ContractDate { get; set; }
        public string ContractDateHijri { get; set; }
        public DateTime ContractExpiryDate { get; set; }
        public string ContractExpiryDateHijri { get; set; }
        public string Notes { get; set; }
        public DateTime? MDT { get; set; }
    }
}
