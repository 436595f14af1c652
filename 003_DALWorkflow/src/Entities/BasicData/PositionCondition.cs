namespace DAL.Workflow.Entities.BasicData
{
    public class PositionCondition
    {
        public int PositionConditionCode { get; set; }
    }
}
