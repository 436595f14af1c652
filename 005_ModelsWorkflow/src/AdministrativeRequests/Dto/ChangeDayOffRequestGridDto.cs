namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A change-day-off request row of the search grid.
    /// </summary>
    public class ChangeDayOffRequestGridDto
    {
    }
}
