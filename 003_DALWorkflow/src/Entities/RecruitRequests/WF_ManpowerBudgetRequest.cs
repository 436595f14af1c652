namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_ManpowerBudgetRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
