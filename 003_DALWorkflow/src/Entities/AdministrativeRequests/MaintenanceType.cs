namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class MaintenanceType
    {
        public int MaintenanceTypeCode { get; set; }
    }
}
