/*
 * A condition with English and Arabic names that belongs to one ConditionCategory, through
 * ConditioncategoryCode and its navigation.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class Condition
    {
        public int ConditionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int ConditioncategoryCode { get; set; }
        public ConditionCategory ConditionCategoryCodeNavgation { get; set; }
    }
}
