/*
 * Entity holding only its integer ResearchProfileCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ResearchProfile
    {
        public int ResearchProfileCode { get; set; }
    }
}
