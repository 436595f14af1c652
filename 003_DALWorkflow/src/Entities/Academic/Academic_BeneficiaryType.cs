/*
 * Entity holding only its integer BeneficiaryTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_BeneficiaryType
    {
        public int BeneficiaryTypeCode { get; set; }
    }
}
