/*
 * An entity carrying only the integer SalaryDetailCode, with no other properties.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_SalaryDetail
    {
        public int SalaryDetailCode { get; set; }
    }
}
