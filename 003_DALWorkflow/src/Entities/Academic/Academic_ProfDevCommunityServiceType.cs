/*
 * Entity holding only its integer ProfDevCommunityServiceTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ProfDevCommunityServiceType
    {
        public int ProfDevCommunityServiceTypeCode { get; set; }
    }
}
