namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class IntroductionletterRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
