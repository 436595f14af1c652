/*
 * Entity whose only member is its integer key, AirTicketRequestCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class WF_AirTicketRequest
    {
        public int AirTicketRequestCode { get; set; }
    }
}
