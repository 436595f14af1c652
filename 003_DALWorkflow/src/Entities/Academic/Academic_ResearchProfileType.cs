/*
 * Entity holding only its integer ResearchProfileTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ResearchProfileType
    {
        public int ResearchProfileTypeCode { get; set; }
    }
}
