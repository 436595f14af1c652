namespace DAL.Workflow.Entities.BasicData
{
    public class Condition
    {
        public int ConditionCode { get; set; }
    }
}
