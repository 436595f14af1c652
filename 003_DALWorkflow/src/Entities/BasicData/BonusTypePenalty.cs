/*
 * Entity whose only member is its integer key, BonusTypePenaltyCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class BonusTypePenalty
    {
        public int BonusTypePenaltyCode { get; set; }
    }
}
