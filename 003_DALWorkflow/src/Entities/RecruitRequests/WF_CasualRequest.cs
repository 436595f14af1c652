namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_CasualRequest
    {
        public int CasualRequestCode { get; set; }
    }
}
