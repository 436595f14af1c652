/*
 * Entity holding only its integer OnCampusLocationCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_OnCampusLocation
    {
        public int OnCampusLocationCode { get; set; }
    }
}
