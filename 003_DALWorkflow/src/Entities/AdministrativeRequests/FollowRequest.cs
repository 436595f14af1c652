/*
 * Entity holding FollowRequestCode and a SalaryAdvanceAttachment string.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class FollowRequest
    {
        public int FollowRequestCode { get; set; }
        public string SalaryAdvanceAttachment { get; set; }
    }
}
