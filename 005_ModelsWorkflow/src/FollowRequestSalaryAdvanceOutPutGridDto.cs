using System;

namespace Models.Workflow
{
    /// <summary>
    /// A settlement of an employee's dues (payroll LiquidationOfEmployeeDues) that a follow request made, with its dues type name.
    /// </summary>
    public class FollowRequestSalaryAdvanceOutPutGridDto
    {
        public int Serial { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime? FormPeriodDate { get; set; }
        public DateTime? ToPeriodDate { get; set; }
        public string LiquidationTypeDescription { get; set; }
        public DateTime? VacFormPeriodDate { get; set; }
        public DateTime? VacToPeriodDate { get; set; }
        public decimal? FinalAmount { get; set; }
        public DateTime? LiquidationDate { get; set; }
        public int? FollowRequestCode { get; set; }
        public string DuesTypeName { get; set; }
    }
}
