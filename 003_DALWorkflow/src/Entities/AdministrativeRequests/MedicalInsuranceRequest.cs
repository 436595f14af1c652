/*
 * Entity holding only its integer MedicalInsuranceRequestCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class MedicalInsuranceRequest
    {
        public int MedicalInsuranceRequestCode { get; set; }
    }
}
