/*
 * Entity whose only member is its integer key, SaveAirTicketCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class SaveAirTicket
    {
        public int SaveAirTicketCode { get; set; }
    }
}
