/*
 * Entity holding only its integer AirTicketConditionCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class AirTicketCondition
    {
        public int AirTicketConditionCode { get; set; }
    }
}
