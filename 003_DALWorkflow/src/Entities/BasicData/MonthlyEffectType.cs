/*
 * Entity whose only member is its integer key, MonthlyEffectTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class MonthlyEffectType
    {
        public int MonthlyEffectTypeCode { get; set; }
    }
}
