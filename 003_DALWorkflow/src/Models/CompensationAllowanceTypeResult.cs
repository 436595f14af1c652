namespace DAL.Workflow.Models
{
    /// <summary>
    /// The payroll codes of a compensation allowance type (WF_CompensationAllowanceTypes).
    /// </summary>
    public class CompensationAllowanceTypeResult
    {
        public int? OverTimeBandCode { get; set; }
        public byte? CalculationNumber { get; set; }
        public int? ItemNumber { get; set; }
        public int VacationType { get; set; }
        public int ShiftCode { get; set; }
    }
}
