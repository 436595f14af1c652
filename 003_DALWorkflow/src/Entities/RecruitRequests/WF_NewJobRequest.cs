namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_NewJobRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
