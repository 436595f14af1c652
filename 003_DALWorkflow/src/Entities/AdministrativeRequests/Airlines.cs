/*
 * Entity holding only its integer AirlineCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class Airlines
    {
        public int AirlineCode { get; set; }
    }
}
