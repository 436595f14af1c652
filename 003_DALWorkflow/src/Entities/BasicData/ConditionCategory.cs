namespace DAL.Workflow.Entities.BasicData
{
    public class ConditionCategory
    {
        public int ConditionCategoryCode { get; set; }
    }
}
