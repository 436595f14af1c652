namespace DAL.Workflow.Entities.BasicData
{
    public class VacationCalculationWay
    {
        public int VacationCalcCode { get; set; }
    }
}
