/*
 * Entity holding only a long OverTimeRequestId.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class OverTimeSymphonyRequest
    {
        public long OverTimeRequestId { get; set; }
    }
}
