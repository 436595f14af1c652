/*
 * Holds one assignment request and the sub-contract terms it carries: the contract window,
 * currency, pay way, salary band and amount, and the section, cost center, project and position it
 * applies to.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// An assignment request copied to payroll EmployeesSubContracts.
    /// </summary>
    public class AssignmentRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public string Notes { get; set; }
        /// <summary>
        /// Both contract dates are nullable, and nothing here checks that the start comes before
        /// the end.
        /// </summary>
        public DateTime? ContractStartDate { get; set; }
        public DateTime? ContractEndDate { get; set; }
        public int? SubContractCode { get; set; }
        public byte? CurrencyCode { get; set; }
        public byte? SalaryPayWayCode { get; set; }
        public int? BandCode { get; set; }
        public double? Amount { get; set; }
        public string SectionCode { get; set; }
        public string CostCenter { get; set; }
        public int? ProjectCode { get; set; }
        public string PositionCode { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? MDT { get; set; }
    }
}
