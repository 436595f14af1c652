/*
 * Entity holding only its integer AirTicketDueCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class AirTicketDue
    {
        public int AirTicketDueCode { get; set; }
    }
}
