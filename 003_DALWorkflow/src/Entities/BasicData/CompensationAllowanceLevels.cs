/*
 * Entity whose only member is its integer key, CompensationAllowanceLevelCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class CompensationAllowanceLevels
    {
        public int CompensationAllowanceLevelCode { get; set; }
    }
}
