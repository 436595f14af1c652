namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class OverTimeRequestFinalSignature
    {
        public long OverTimeRequestFinalSignatureId { get; set; }
    }
}
