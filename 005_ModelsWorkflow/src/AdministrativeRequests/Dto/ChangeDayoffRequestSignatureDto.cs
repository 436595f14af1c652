namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A signature on a change-day-off request.
    /// </summary>
    public class ChangeDayoffRequestSignatureDto
    {
    }
}
