/*
 * Entity holding only its integer ProfDevCommunityServiceStatusCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ProfDevCommunityServiceStatus
    {
        public int ProfDevCommunityServiceStatusCode { get; set; }
    }
}
