/*
 * Attaches a Condition, through ConditionCode and its navigation, and marks with IsMandatory
 * whether it must be met.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class PositionCondition
    {
        public int PositionConditionCode { get; set; }
        public bool IsMandatory { get; set; }
        public int ConditionCode { get; set; }
        public Condition ConditionCodeNavgation { get; set; }
    }
}
