/*
 * Entity whose only member is its integer key, TicketTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class TicketType
    {
        public int TicketTypeCode { get; set; }
    }
}
