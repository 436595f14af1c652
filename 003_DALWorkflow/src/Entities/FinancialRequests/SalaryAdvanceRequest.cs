/*
 * Declares a salary advance request keyed by MasterRequestCode, with an int FollowRequestCode.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class SalaryAdvanceRequest
    {
        public int MasterRequestCode { get; set; }
        public int FollowRequestCode { get; set; }
    }
}
