namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class OverTimeRequestSignature
    {
        public long OverTimeRequestSignatureId { get; set; }
    }
}
