/*
 * Maintenance request for a master request; MaintenanceTypeCode's row is reached through
 * WFMaintenanceTypeCodeNavigation.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class MaintenancesRequest
    {
        public int MasterRequestCode { get; set; }
        public int MaintenanceTypeCode { get; set; }
        public MaintenanceType WFMaintenanceTypeCodeNavigation { get; set; }
    }
}
