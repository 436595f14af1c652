/*
 * Entity whose only member is its integer key, PenaltyCategoryCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class PenaltyCategories
    {
        public int PenaltyCategoryCode { get; set; }
    }
}
