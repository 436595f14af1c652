/*
 * Entity pairing a MasterRequestCode with a MedicalAuthorityName string.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class MedicalInquiryRequest
    {
        public int MasterRequestCode { get; set; }
        public string MedicalAuthorityName { get; set; }
    }
}
