/*
 * Entity whose only member is its integer key, AirTicketOfferFileCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class Wf_AirTicketOfferFile
    {
        public int AirTicketOfferFileCode { get; set; }
    }
}
