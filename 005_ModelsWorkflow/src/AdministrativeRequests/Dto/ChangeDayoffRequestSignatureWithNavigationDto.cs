namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A signature on a change-day-off request with its navigation data.
    /// </summary>
    public class ChangeDayoffRequestSignatureWithNavigationDto
    {
    }
}
