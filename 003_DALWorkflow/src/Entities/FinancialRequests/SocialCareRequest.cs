/*
 * Declares a social care request keyed only by MasterRequestCode.
 */
namespace DAL.Workflow.Entities.FinancialRequests
{
    public class SocialCareRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
