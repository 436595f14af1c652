/*
 * Declares a health certificate type with an int code and English and Arabic names.
 */
namespace DAL.Workflow.Entities
{
    public class HealthCertificateType
    {
        public int HealthCertificateTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
