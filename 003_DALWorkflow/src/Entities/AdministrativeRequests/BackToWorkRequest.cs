/*
 * Entity holding its own BackToWorkRequestCode plus the MasterRequestCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class BackToWorkRequest
    {
        public int BackToWorkRequestCode { get; set; }
        public int MasterRequestCode { get; set; }
    }
}
