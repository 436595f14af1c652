namespace DAL.Workflow.Entities
{
    public class HealthCertificateType
    {
        public int HealthCertificateTypeCode { get; set; }
    }
}
