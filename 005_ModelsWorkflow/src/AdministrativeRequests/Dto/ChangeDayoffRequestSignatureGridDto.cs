namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A change-day-off signature row of the user's grid.
    /// </summary>
    public class ChangeDayoffRequestSignatureGridDto
    {
    }
}
