using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// One row of an employee's penalties as the payroll's Penalties table holds them.
    /// </summary>
    public class EmployeePenaltyHistoryModel
    {
        public int EmployeeCode { get; set; }
        public short PenaltyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public DateTime Date { get; set; }
        public short PYear { get; set; }
        public byte Period { get; set; }
        public decimal Amount { get; set; }
    }
}
