/*
 * Entity whose only member is its integer key, AirTicketOfferCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class WF_AirTicketOffer
    {
        public int AirTicketOfferCode { get; set; }
    }
}
