namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class PrintBusinessCardRequest
    {
        public int PrintBusinessCardRequestCode { get; set; }
    }
}
