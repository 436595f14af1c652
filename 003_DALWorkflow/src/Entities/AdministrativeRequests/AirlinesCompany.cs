/*
 * Entity holding only its integer AirlinesCompanyCode key.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class AirlinesCompany
    {
        public int AirlinesCompanyCode { get; set; }
    }
}
