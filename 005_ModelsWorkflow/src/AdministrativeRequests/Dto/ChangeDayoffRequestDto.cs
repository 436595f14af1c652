namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A request to change a day off.
    /// </summary>
    public class ChangeDayoffRequestDto
    {
    }
}
