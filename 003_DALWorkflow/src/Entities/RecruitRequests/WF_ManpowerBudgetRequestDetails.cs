/*
 * Declares a budget detail line that pairs a string position code with an int Budget.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_ManpowerBudgetRequestDetails
    {
        public int ManpowerBudgetRequestDetailCode { get; set; }
        public string PositionCode { get; set; }
        public int Budget { get; set; }
    }
}
