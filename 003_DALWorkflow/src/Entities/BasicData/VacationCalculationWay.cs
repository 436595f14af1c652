/*
 * Declares a vacation calculation entity keyed by VacationCalcCode, with two optional month
 * counts.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class VacationCalculationWay
    {
        public int VacationCalcCode { get; set; }
        public int? Months1 { get; set; }
        public int? Months2 { get; set; }
    }
}
