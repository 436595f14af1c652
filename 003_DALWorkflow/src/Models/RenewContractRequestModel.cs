using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A contract renewal request as the payroll sync reads it.
    /// </summary>
    public class RenewContractRequestModel
    {
        public int MasterRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public int? ContractCode { get; set; }
        public DateTime? ContractFromDate { get; set; }
        public string ContractFromDateHijri { get; set; }
        public DateTime? ContractToDate { get; set; }
        public string ContractToDateHijri { get; set; }
        public DateTime? MDT { get; set; }
    }
}
