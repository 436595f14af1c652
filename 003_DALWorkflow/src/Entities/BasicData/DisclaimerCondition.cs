/*
 * Entity whose only member is its integer key, DisclaimerConditionCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class DisclaimerCondition
    {
        public int DisclaimerConditionCode { get; set; }
    }
}
