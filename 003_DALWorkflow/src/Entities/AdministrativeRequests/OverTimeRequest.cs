namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class OverTimeRequest
    {
        public long OverTimeRequestId { get; set; }
    }
}
