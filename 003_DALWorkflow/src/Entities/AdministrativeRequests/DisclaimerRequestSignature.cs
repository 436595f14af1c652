namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class DisclaimerRequestSignature
    {
        public int DisclaimerRequestSignatureCode { get; set; }
    }
}
