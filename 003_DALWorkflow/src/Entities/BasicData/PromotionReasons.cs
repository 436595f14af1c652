/*
 * Entity whose only member is its integer key, PromotionReasonCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class PromotionReasons
    {
        public int PromotionReasonCode { get; set; }
    }
}
