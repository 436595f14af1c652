/*
 * Lookup row: integer MaintenanceTypeCode with English Name and Arabic_Name.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class MaintenanceType
    {
        public int MaintenanceTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
