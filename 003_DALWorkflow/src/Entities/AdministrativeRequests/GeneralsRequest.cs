namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class GeneralsRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
