/*
 * Entity holding only its integer ProfDevCommunityServiceCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ProfDevCommunityService
    {
        public int ProfDevCommunityServiceCode { get; set; }
    }
}
