namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class OverTimeRequestDetails
    {
        public int OverTimeRequestDetailCode { get; set; }
    }
}
