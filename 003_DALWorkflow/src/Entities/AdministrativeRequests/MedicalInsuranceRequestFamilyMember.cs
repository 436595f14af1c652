/*
 * Entity holding only its integer MedicalInsuranceRequestFamilyMemberCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class MedicalInsuranceRequestFamilyMember
    {
        public int MedicalInsuranceRequestFamilyMemberCode { get; set; }
    }
}
