/*
 * Entity holding only its integer MedicalInsuranceRequestStatusCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class MedicalInsuranceRequestStatus
    {
        public int MedicalInsuranceRequestStatusCode { get; set; }
    }
}
