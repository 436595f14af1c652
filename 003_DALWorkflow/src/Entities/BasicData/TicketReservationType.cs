/*
 * Entity whose only member is its integer key, TicketReservationTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class TicketReservationType
    {
        public int TicketReservationTypeCode { get; set; }
    }
}
