/*
 * Entity whose only member is its integer key, BonusTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class BonusType
    {
        public int BonusTypeCode { get; set; }
    }
}
