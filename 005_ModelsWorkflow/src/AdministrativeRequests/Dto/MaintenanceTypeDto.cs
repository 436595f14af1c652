namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A maintenance type.
    /// </summary>
    public class MaintenanceTypeDto
    {
    }
}
