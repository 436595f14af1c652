/*
 * Entity whose only member is its integer key, AirTicketRequestSignatureCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class WF_AirTicketRequestSignature
    {
        public int AirTicketRequestSignatureCode { get; set; }
    }
}
