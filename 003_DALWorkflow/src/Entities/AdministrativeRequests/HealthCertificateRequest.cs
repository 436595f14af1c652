namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class HealthCertificateRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
