namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class RequestSignaturesFile
    {
        public int RequestSignaturesFileCode { get; set; }
    }
}
