/*
 * Entity holding only its integer RelevanceTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_RelevanceType
    {
        public int RelevanceTypeCode { get; set; }
    }
}
