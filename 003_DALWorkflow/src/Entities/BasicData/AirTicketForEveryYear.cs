/*
 * Entity whose only member is its integer key, AirTicketForEveryYearCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class AirTicketForEveryYear
    {
        public int AirTicketForEveryYearCode { get; set; }
    }
}
