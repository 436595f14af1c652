/*
 * Pairs an employee's old contract with its renewal, keyed by Serial.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A payroll ContractsRenewal row: the employee's old and new contract.
    /// </summary>
    public class ContractDataModel
    {
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public int? ContractCode { get; set; }
        /// <summary>
        /// The old contract has a from and a to date, the new one a start and an expiry date; all
        /// are nullable, so a missing old contract can stay null.
        /// </summary>
        public DateTime? ContractFromDateOld { get; set; }
        public DateTime? ContractToDateOld { get; set; }
        public int? ContractCodeNew { get; set; }
        public DateTime? ContractDateNew { get; set; }
        public DateTime? ContractExpireDateNew { get; set; }
        public bool? DocumentationDone { get; set; }
    }
}
