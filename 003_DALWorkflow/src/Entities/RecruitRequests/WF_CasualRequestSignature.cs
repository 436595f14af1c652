namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_CasualRequestSignature
    {
        public int CasualRequestSignatureCode { get; set; }
    }
}
