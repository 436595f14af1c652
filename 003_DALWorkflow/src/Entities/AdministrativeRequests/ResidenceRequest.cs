namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ResidenceRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
