/*
 * Declares a renew contract request keyed only by MasterRequestCode.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class RenewContractRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
