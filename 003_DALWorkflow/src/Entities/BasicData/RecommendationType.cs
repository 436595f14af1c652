/*
 * Entity whose only member is its integer key, RecommendationTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class RecommendationType
    {
        public int RecommendationTypeCode { get; set; }
    }
}
