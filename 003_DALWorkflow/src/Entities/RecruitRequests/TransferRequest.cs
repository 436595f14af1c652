/*
 * Declares a transfer request keyed only by MasterRequestCode.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class TransferRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
