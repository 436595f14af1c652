namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class MaintenancesRequest
    {
        public int MasterRequestCode { get; set; }
    }
}
