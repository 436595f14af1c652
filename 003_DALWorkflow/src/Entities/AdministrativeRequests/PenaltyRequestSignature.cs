namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class PenaltyRequestSignature
    {
        public long PenaltyRequestSignatureCode { get; set; }
    }
}
